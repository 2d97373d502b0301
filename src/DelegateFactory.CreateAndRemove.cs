/*
 * Turns Lua functions into typed .NET delegates and takes them back out of multicast delegates, so
 * that Lua callbacks can be handed to C#, Unity and DOTween APIs. CreateDelegate finds a per-type
 * factory in dict, reuses a LuaDelegate already registered with the function's LuaState, or calls
 * the factory and registers the new target. Each factory builds an *_Event wrapper around the
 * function (and optionally a self table) and records the bound MethodInfo on it, which is what the
 * reuse path needs. The RemoveDelegate overloads find the matching LuaDelegate entry in an
 * invocation list, remove it and queue its Lua references for delayed disposal. Check_ and Push_
 * helpers pass each delegate type to TypeChecker and ToLua.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;

public partial class DelegateFactory
{
    /// <summary>
    /// Builds a delegate of type t that calls func with no self table, so every factory is invoked
    /// with flag false on this path.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func = null)
    {
        DelegateCreate create = null;

        // The type lookup runs before func is examined, so an unregistered type throws a
        // LuaException even when func is null.
        if (!dict.TryGetValue(t, out create))
        {
            throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)));
        }

        if (func != null)
        {
            // The LuaState comes from the function itself, and the lookup is keyed on func alone,
            // without a self table.
            LuaState state = func.GetLuaState();
            LuaDelegate target = state.GetLuaDelegate(func);

            if (target != null)
            {
                // Reuse path: a new delegate of type t is bound to the existing wrapper object and
                // the MethodInfo that the factory stored in target.method, so no second wrapper is
                // made and both delegates share one Target, which RemoveDelegate(Delegate,
                // Delegate) compares by reference.
                return Delegate.CreateDelegate(t, target, target.method);
            }
            else
            {
                // The factory must run first, because the wrapper exists only once the factory
                // returns.
                Delegate result = create(func, null, false);
                // The wrapper is read back from the delegate's Target and registered, so the next
                // CreateDelegate for the same func takes the reuse path above.
                target = result.Target as LuaDelegate;
                state.AddLuaDelegate(target, func);
                return result;
            }
        }
        else
        {
            // With no function the factory returns its no-op delegate, and nothing is registered
            // with any LuaState.
            return create(null, null, false);
        }
    }

    /// <summary>
    /// Same flow as the overload above, but lookup, creation and registration are all keyed on the
    /// func and self pair. Every factory is invoked with flag true, so the wrapper calls
    /// CallWithSelf even when self is null.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self)
    {
        DelegateCreate create = null;

        if (!dict.TryGetValue(t, out create))
        {
            throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)));
        }

        if (func != null)
        {
            LuaState state = func.GetLuaState();
            // A cached wrapper made for the same func with a different self table does not match,
            // because self is part of the key.
            LuaDelegate target = state.GetLuaDelegate(func, self);

            if (target != null)
            {
                return Delegate.CreateDelegate(t, target, target.method);
            }
            else
            {
                // flag true makes the factory bind CallWithSelf instead of Call.
                Delegate result = create(func, self, true);
                target = result.Target as LuaDelegate;
                state.AddLuaDelegate(target, func, self);
                return result;
            }
        }
        else
        {
            // With a null func the factory's no-op delegate is returned and self is ignored. The
            // flag has no effect here, because each factory checks func before flag.
            return create(null, null, true);
        }
    }

    /// <summary>
    /// Removes the first entry in obj's invocation list whose LuaDelegate target holds func. It
    /// returns the reduced delegate, or obj unchanged if nothing matches.
    /// </summary>
    public static Delegate RemoveDelegate(Delegate obj, LuaFunction func)
    {
        // Both obj and func are dereferenced before any check, so neither may be null.
        LuaState state = func.GetLuaState();
        Delegate[] ds = obj.GetInvocationList();

        // The loop stops at the first match, so a func added twice needs two calls to remove both
        // entries.
        for (int i = 0; i < ds.Length; i++)
        {
            LuaDelegate ld = ds[i].Target as LuaDelegate;

            // Entries whose Target is not a LuaDelegate, such as ordinary C# methods, are skipped.
            if (ld != null && ld.func == func)
            {
                // Delegate.Remove returns null when the last entry is removed. For example, obj =
                // A + L + B gives A + B, but obj = L alone gives null, which callers must store.
                obj = Delegate.Remove(obj, ds[i]);
                // Only the function reference is queued for disposal here. The self table, if any,
                // is left alone, unlike in the overload below.
                state.DelayDispose(ld.func);
                break;
            }
        }

        // Returning obj, not mutating it, matters because delegates are immutable. The caller has
        // to assign the result back to its field or event.
        return obj;
    }

    /// <summary>
    /// Removes dg from obj. If dg wraps Lua code, its entry is found by wrapper identity and the
    /// wrapper's func and self are queued for disposal.
    /// </summary>
    public static Delegate RemoveDelegate(Delegate obj, Delegate dg)
    {
        LuaDelegate target = dg.Target as LuaDelegate;

        // A delegate with no LuaDelegate target is a plain .NET callback, so an ordinary
        // Delegate.Remove is enough and there are no Lua references to release.
        if (target == null)
        {
            obj = Delegate.Remove(obj, dg);
            return obj;
        }

        // The state is reached through target.func, so a LuaDelegate passed here must still hold
        // its function.
        LuaState state = target.func.GetLuaState();
        Delegate[] ds = obj.GetInvocationList();

        for (int i = 0; i < ds.Length; i++)
        {
            LuaDelegate ld = ds[i].Target as LuaDelegate;

            // Only an entry with the very same wrapper object matches. This happens when dg came
            // from the reuse path of CreateDelegate, or is the same delegate that was added.
            if (ld != null && ld == target)
            {
                // As above, the result can be null when the matched entry was the only one.
                obj = Delegate.Remove(obj, ds[i]);
                state.DelayDispose(ld.func);
                // Both references held by the wrapper are queued, so a self-bound delegate
                // releases its table as well as its function.
                state.DelayDispose(ld.self);
                break;
            }
        }

        return obj;
    }

    /// <summary>
    /// Factory for System.Action. A null func gives an empty lambda. Otherwise flag picks Call
    /// (func only) or CallWithSelf (func plus self), and the bound MethodInfo is saved on the
    /// wrapper so CreateDelegate can later rebind the same wrapper.
    /// </summary>
    public System.Action System_Action(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The no-op delegate holds no Lua reference, so invoking it never touches a LuaState.
            System.Action result = () =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            System_Action_Event target = new System_Action_Event(func);
            // Converting a method group to System.Action binds it to this wrapper instance, so
            // result.Target is the wrapper that CreateDelegate registers.
            System.Action result = target.Call;
            // The MethodInfo is stored after binding because CreateDelegate passes it to
            // Delegate.CreateDelegate on later lookups. Without it, reuse would have no method to
            // bind.
            target.method = result.Method;
            return result;
        }
        else
        {
            System_Action_Event target = new System_Action_Event(func, self);
            // CallWithSelf is chosen here, so the wrapper invokes func with self included. Which
            // argument order is used is up to the wrapper class.
            System.Action result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    /// <summary>
    /// Tests whether the value at stack position pos in state L can be taken as a System.Action,
    /// and leaves the decision to TypeChecker.CheckDelegateType.
    /// </summary>
    private bool Check_System_Action(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(System.Action), L, pos);
    }

    /// <summary>
    /// Pushes the delegate onto the Lua stack of L through the general ToLua.Push, with no
    /// Action-specific handling.
    /// </summary>
    private void Push_System_Action(System.IntPtr L, System.Action o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for UnityAction with the same three outcomes as System_Action: an empty lambda for a
    /// null func, Call when flag is false, and CallWithSelf when it is true, with the bound
    /// MethodInfo saved on the wrapper.
    /// </summary>
    public UnityEngine.Events.UnityAction UnityEngine_Events_UnityAction(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            UnityEngine.Events.UnityAction result = () =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            UnityEngine_Events_UnityAction_Event target = new UnityEngine_Events_UnityAction_Event(func);
            UnityEngine.Events.UnityAction result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            UnityEngine_Events_UnityAction_Event target = new UnityEngine_Events_UnityAction_Event(func, self);
            UnityEngine.Events.UnityAction result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    /// <summary>
    /// The type check names UnityAction exactly, so a Lua value is validated against this delegate
    /// type and not against System.Action.
    /// </summary>
    private bool Check_UnityEngine_Events_UnityAction(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction), L, pos);
    }

    private void Push_UnityEngine_Events_UnityAction(System.IntPtr L, UnityEngine.Events.UnityAction o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for Predicate&lt;int&gt;. The no-op version answers false for every input, so a
    /// search using it matches nothing; List&lt;int&gt;.FindIndex, for example, returns -1.
    /// </summary>
    public System.Predicate<int> System_Predicate_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            System.Predicate<int> result = (int param0) =>
            {
                return false;
            }
            ;
            return result;
        }
        if (!flag)
        {
            System_Predicate_int_Event target = new System_Predicate_int_Event(func);
            System.Predicate<int> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            System_Predicate_int_Event target = new System_Predicate_int_Event(func, self);
            System.Predicate<int> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    /// <summary>
    /// Type check for Predicate&lt;int&gt; at stack slot pos, done by TypeChecker.
    /// </summary>
    private bool Check_System_Predicate_int(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(System.Predicate<int>), L, pos);
    }

    private void Push_System_Predicate_int(System.IntPtr L, System.Predicate<int> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for Action&lt;int&gt;. The null-func delegate accepts the integer and discards it.
    /// </summary>
    public System.Action<int> System_Action_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            System.Action<int> result = (int param0) =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            System_Action_int_Event target = new System_Action_int_Event(func);
            System.Action<int> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            System_Action_int_Event target = new System_Action_int_Event(func, self);
            System.Action<int> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    /// <summary>
    /// Type check for Action&lt;int&gt; at stack slot pos, done by TypeChecker.
    /// </summary>
    private bool Check_System_Action_int(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(System.Action<int>), L, pos);
    }

    private void Push_System_Action_int(System.IntPtr L, System.Action<int> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for Comparison&lt;int&gt;. The no-op version returns 0 for every pair and reports
    /// all values as equal, so a sort using it is given no ordering between elements.
    /// </summary>
    public System.Comparison<int> System_Comparison_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            System.Comparison<int> result = (int param0, int param1) =>
            {
                return 0;
            }
            ;
            return result;
        }
        if (!flag)
        {
            System_Comparison_int_Event target = new System_Comparison_int_Event(func);
            System.Comparison<int> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            System_Comparison_int_Event target = new System_Comparison_int_Event(func, self);
            System.Comparison<int> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    /// <summary>
    /// Type check for Comparison&lt;int&gt; at stack slot pos, done by TypeChecker.
    /// </summary>
    private bool Check_System_Comparison_int(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(System.Comparison<int>), L, pos);
    }

    private void Push_System_Comparison_int(System.IntPtr L, System.Comparison<int> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for Func&lt;int, int&gt;. The no-op version maps any argument to 0, so Lua code that
    /// passes nil still yields a callable that returns a defined value.
    /// </summary>
    public System.Func<int, int> System_Func_int_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            System.Func<int, int> result = (int param0) =>
            {
                return 0;
            }
            ;
            return result;
        }
        if (!flag)
        {
            System_Func_int_int_Event target = new System_Func_int_int_Event(func);
            System.Func<int, int> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            System_Func_int_int_Event target = new System_Func_int_int_Event(func, self);
            System.Func<int, int> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_System_Func_int_int(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(System.Func<int, int>), L, pos);
    }

    private void Push_System_Func_int_int(System.IntPtr L, System.Func<int, int> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOTween's TweenCallback, with the same null, Call and CallWithSelf branches as
    /// the other factories.
    /// </summary>
    public DG.Tweening.TweenCallback DG_Tweening_TweenCallback(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.TweenCallback result = () =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_TweenCallback_Event target = new DG_Tweening_TweenCallback_Event(func);
            DG.Tweening.TweenCallback result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_TweenCallback_Event target = new DG_Tweening_TweenCallback_Event(func, self);
            DG.Tweening.TweenCallback result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    /// <summary>
    /// Type check for TweenCallback at stack slot pos, done by TypeChecker.
    /// </summary>
    private bool Check_DG_Tweening_TweenCallback(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.TweenCallback), L, pos);
    }

    private void Push_DG_Tweening_TweenCallback(System.IntPtr L, DG.Tweening.TweenCallback o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOGetter&lt;float&gt;. The literal 0 in the no-op getter converts to 0f, so a
    /// tween reading through it always starts from zero.
    /// </summary>
    public DG.Tweening.Core.DOGetter<float> DG_Tweening_Core_DOGetter_float(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<float> result = () =>
            {
                return 0;
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_float_Event target = new DG_Tweening_Core_DOGetter_float_Event(func);
            DG.Tweening.Core.DOGetter<float> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOGetter_float_Event target = new DG_Tweening_Core_DOGetter_float_Event(func, self);
            DG.Tweening.Core.DOGetter<float> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOGetter_float(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<float>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_float(System.IntPtr L, DG.Tweening.Core.DOGetter<float> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOSetter&lt;float&gt;. The no-op setter drops every value it is given, so a
    /// tween driving it changes nothing.
    /// </summary>
    public DG.Tweening.Core.DOSetter<float> DG_Tweening_Core_DOSetter_float(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOSetter<float> result = (float param0) =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_float_Event target = new DG_Tweening_Core_DOSetter_float_Event(func);
            DG.Tweening.Core.DOSetter<float> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOSetter_float_Event target = new DG_Tweening_Core_DOSetter_float_Event(func, self);
            DG.Tweening.Core.DOSetter<float> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOSetter_float(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<float>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_float(System.IntPtr L, DG.Tweening.Core.DOSetter<float> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOGetter&lt;double&gt;. The no-op getter returns 0.0.
    /// </summary>
    public DG.Tweening.Core.DOGetter<double> DG_Tweening_Core_DOGetter_double(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<double> result = () =>
            {
                return 0;
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_double_Event target = new DG_Tweening_Core_DOGetter_double_Event(func);
            DG.Tweening.Core.DOGetter<double> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOGetter_double_Event target = new DG_Tweening_Core_DOGetter_double_Event(func, self);
            DG.Tweening.Core.DOGetter<double> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOGetter_double(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<double>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_double(System.IntPtr L, DG.Tweening.Core.DOGetter<double> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOSetter&lt;double&gt;. The no-op setter ignores its argument.
    /// </summary>
    public DG.Tweening.Core.DOSetter<double> DG_Tweening_Core_DOSetter_double(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOSetter<double> result = (double param0) =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_double_Event target = new DG_Tweening_Core_DOSetter_double_Event(func);
            DG.Tweening.Core.DOSetter<double> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOSetter_double_Event target = new DG_Tweening_Core_DOSetter_double_Event(func, self);
            DG.Tweening.Core.DOSetter<double> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOSetter_double(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<double>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_double(System.IntPtr L, DG.Tweening.Core.DOSetter<double> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOGetter&lt;int&gt;. The no-op getter returns 0.
    /// </summary>
    public DG.Tweening.Core.DOGetter<int> DG_Tweening_Core_DOGetter_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<int> result = () =>
            {
                return 0;
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_int_Event target = new DG_Tweening_Core_DOGetter_int_Event(func);
            DG.Tweening.Core.DOGetter<int> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOGetter_int_Event target = new DG_Tweening_Core_DOGetter_int_Event(func, self);
            DG.Tweening.Core.DOGetter<int> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOGetter_int(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<int>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_int(System.IntPtr L, DG.Tweening.Core.DOGetter<int> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOSetter&lt;int&gt;. The no-op setter ignores its argument.
    /// </summary>
    public DG.Tweening.Core.DOSetter<int> DG_Tweening_Core_DOSetter_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOSetter<int> result = (int param0) =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_int_Event target = new DG_Tweening_Core_DOSetter_int_Event(func);
            DG.Tweening.Core.DOSetter<int> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOSetter_int_Event target = new DG_Tweening_Core_DOSetter_int_Event(func, self);
            DG.Tweening.Core.DOSetter<int> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOSetter_int(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<int>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_int(System.IntPtr L, DG.Tweening.Core.DOSetter<int> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOGetter&lt;uint&gt;. The constant 0 fits uint, so the no-op getter returns 0u.
    /// </summary>
    public DG.Tweening.Core.DOGetter<uint> DG_Tweening_Core_DOGetter_uint(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<uint> result = () =>
            {
                return 0;
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_uint_Event target = new DG_Tweening_Core_DOGetter_uint_Event(func);
            DG.Tweening.Core.DOGetter<uint> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOGetter_uint_Event target = new DG_Tweening_Core_DOGetter_uint_Event(func, self);
            DG.Tweening.Core.DOGetter<uint> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOGetter_uint(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<uint>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_uint(System.IntPtr L, DG.Tweening.Core.DOGetter<uint> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOSetter&lt;uint&gt;. The no-op setter ignores its argument.
    /// </summary>
    public DG.Tweening.Core.DOSetter<uint> DG_Tweening_Core_DOSetter_uint(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOSetter<uint> result = (uint param0) =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_uint_Event target = new DG_Tweening_Core_DOSetter_uint_Event(func);
            DG.Tweening.Core.DOSetter<uint> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOSetter_uint_Event target = new DG_Tweening_Core_DOSetter_uint_Event(func, self);
            DG.Tweening.Core.DOSetter<uint> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOSetter_uint(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<uint>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_uint(System.IntPtr L, DG.Tweening.Core.DOSetter<uint> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOGetter&lt;long&gt;. The no-op getter returns 0L through implicit conversion of
    /// the literal.
    /// </summary>
    public DG.Tweening.Core.DOGetter<long> DG_Tweening_Core_DOGetter_long(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<long> result = () =>
            {
                return 0;
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_long_Event target = new DG_Tweening_Core_DOGetter_long_Event(func);
            DG.Tweening.Core.DOGetter<long> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOGetter_long_Event target = new DG_Tweening_Core_DOGetter_long_Event(func, self);
            DG.Tweening.Core.DOGetter<long> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOGetter_long(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<long>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_long(System.IntPtr L, DG.Tweening.Core.DOGetter<long> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOSetter&lt;long&gt;. The no-op setter ignores its argument.
    /// </summary>
    public DG.Tweening.Core.DOSetter<long> DG_Tweening_Core_DOSetter_long(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOSetter<long> result = (long param0) =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_long_Event target = new DG_Tweening_Core_DOSetter_long_Event(func);
            DG.Tweening.Core.DOSetter<long> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOSetter_long_Event target = new DG_Tweening_Core_DOSetter_long_Event(func, self);
            DG.Tweening.Core.DOSetter<long> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOSetter_long(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<long>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOSetter_long(System.IntPtr L, DG.Tweening.Core.DOSetter<long> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOGetter&lt;ulong&gt;. The no-op getter returns 0UL.
    /// </summary>
    public DG.Tweening.Core.DOGetter<ulong> DG_Tweening_Core_DOGetter_ulong(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<ulong> result = () =>
            {
                return 0;
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_ulong_Event target = new DG_Tweening_Core_DOGetter_ulong_Event(func);
            DG.Tweening.Core.DOGetter<ulong> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOGetter_ulong_Event target = new DG_Tweening_Core_DOGetter_ulong_Event(func, self);
            DG.Tweening.Core.DOGetter<ulong> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    private bool Check_DG_Tweening_Core_DOGetter_ulong(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<ulong>), L, pos);
    }

    private void Push_DG_Tweening_Core_DOGetter_ulong(System.IntPtr L, DG.Tweening.Core.DOGetter<ulong> o) {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for DOSetter&lt;ulong&gt;. Like every factory here, it saves the bound MethodInfo on
    /// the wrapper so that CreateDelegate can rebuild a delegate of this type from a cached
    /// wrapper.
    /// </summary>
    public DG.Tweening.Core.DOSetter<ulong> DG_Tweening_Core_DOSetter_ulong(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOSetter<ulong> result = (ulong param0) =>
            {
            }
            ;
            return result;
        }
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_ulong_Event target = new DG_Tweening_Core_DOSetter_ulong_Event(func);
            DG.Tweening.Core.DOSetter<ulong> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            DG_Tweening_Core_DOSetter_ulong_Event target = new DG_Tweening_Core_DOSetter_ulong_Event(func, self);
            DG.Tweening.Core.DOSetter<ulong> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    
    /// <summary>
    /// Type check for DOSetter&lt;ulong&gt; at stack slot pos, done by TypeChecker.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_ulong(System.IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<ulong>), L, pos);
    }
}
