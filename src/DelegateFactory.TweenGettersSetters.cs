/*
 * Adapts Lua functions into DOTween getter and setter delegates (DOGetter<T> and DOSetter<T>) for
 * string, Vector2, Vector3, Vector4, Quaternion, Color, Rect and RectOffset, with matching
 * stack-check and push helpers for each delegate type. A factory method takes a LuaFunction, an
 * optional LuaTable and a flag. A null function yields a do-nothing delegate. Otherwise the method
 * builds a per-type _Event wrapper and returns a delegate bound to the wrapper's Call or
 * CallWithSelf, recording that delegate's MethodInfo on the wrapper. Check_ helpers ask
 * TypeChecker about a value at a Lua stack index, and Push_ helpers hand a delegate to ToLua.Push;
 * no state is shared between calls, and each non-null factory call creates a fresh wrapper.
 */
using System;
using LuaInterface;

public partial class DelegateFactory
{
    /// <summary>
    /// Pushes a DOSetter&lt;ulong&gt; onto the Lua stack of state L; like the other Push_ helpers,
    /// it only forwards to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_ulong(System.IntPtr L, DG.Tweening.Core.DOSetter<System.UInt64> o)
    {
        // ToLua.Push picks its overload from the static type of o, so this call pushes the value
        // as a delegate.
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Returns a DOGetter&lt;string&gt; that calls func when DOTween reads the value; self and flag
    /// matter only when func is non-null.
    /// </summary>
    public DG.Tweening.Core.DOGetter<System.String> DG_Tweening_Core_DOGetter_string(LuaFunction func, LuaTable self, bool flag)
    {
        // A null Lua function still produces a usable delegate, so callers never receive null from
        // this factory.
        if (func == null)
        {
            // The fallback getter returns null because string is a reference type; the value-type
            // getters below return default instead.
            DG.Tweening.Core.DOGetter<System.String> fn = delegate()
            {
                return null;
            };
            return fn;
        }

        // flag selects the calling style: false binds Call and drops self, true binds CallWithSelf
        // and keeps self in the wrapper.
        if (!flag)
        {
            // Only func is passed here, so any self supplied with flag false is ignored.
            DG_Tweening_Core_DOGetter_string_Event fn = new DG_Tweening_Core_DOGetter_string_Event(func);
            // Creating the delegate from the instance method ties it to this wrapper, so the
            // wrapper lives as long as the delegate is referenced.
            DG.Tweening.Core.DOGetter<System.String> cb = fn.Call;
            // Stores the reflection info of the bound method (Call here) on the wrapper; it must
            // come after cb exists because it reads cb.Method.
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // The two-argument constructor keeps the table so CallWithSelf can use it; for
            // example, with flag true and a table t, the returned getter's target holds both func
            // and t.
            DG_Tweening_Core_DOGetter_string_Event fn = new DG_Tweening_Core_DOGetter_string_Event(func, self);
            // CallWithSelf rather than Call is bound here, so the recorded MethodInfo below names
            // CallWithSelf.
            DG.Tweening.Core.DOGetter<System.String> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Tests whether the value at stack index pos of state L fits DOGetter&lt;string&gt;, using the
    /// same typeof argument as the factory's return type.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_string(System.IntPtr L, int pos)
    {
        // The result comes directly from TypeChecker.CheckDelegateType; this helper adds no logic
        // of its own.
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<System.String>), L, pos);
    }

    /// <summary>
    /// Pushes an existing DOGetter&lt;string&gt; back to Lua, the reverse of the factory above.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_string(System.IntPtr L, DG.Tweening.Core.DOGetter<System.String> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Returns a DOSetter&lt;string&gt; whose invocation is routed to func; it follows the same
    /// null, flag and self rules as the getter factories.
    /// </summary>
    public DG.Tweening.Core.DOSetter<System.String> DG_Tweening_Core_DOSetter_string(LuaFunction func, LuaTable self, bool flag)
    {
        // With no Lua function, the setter still exists but writes nowhere.
        if (func == null)
        {
            // The value DOTween passes in is discarded, so a tween driven by this setter changes
            // nothing visible.
            DG.Tweening.Core.DOSetter<System.String> fn = delegate(System.String param0)
            {

                return;
            };
            return fn;
        }

        // With flag false, the string setter is bound to Call and self is not stored.
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_string_Event fn = new DG_Tweening_Core_DOSetter_string_Event(func);
            DG.Tweening.Core.DOSetter<System.String> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // With flag true, the table is kept alongside func, and CallWithSelf becomes the
            // target.
            DG_Tweening_Core_DOSetter_string_Event fn = new DG_Tweening_Core_DOSetter_string_Event(func, self);
            DG.Tweening.Core.DOSetter<System.String> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Uses typeof(DOSetter&lt;string&gt;), so the check is tied to the setter type, not the getter
    /// type.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_string(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<System.String>), L, pos);
    }

    /// <summary>
    /// Forwards a DOSetter&lt;string&gt; to ToLua.Push without wrapping it.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_string(System.IntPtr L, DG.Tweening.Core.DOSetter<System.String> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Same construction as the string getter, but for Vector2, a value type.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Vector2> DG_Tweening_Core_DOGetter_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // default(Vector2) is (0, 0), so a null func makes the getter always report the
            // origin.
            DG.Tweening.Core.DOGetter<UnityEngine.Vector2> fn = delegate()
            {
                return default(UnityEngine.Vector2);
            };
            return fn;
        }

        // Call-style binding: only func is captured.
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector2> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // Self-style binding: func and self are both captured in the Vector2 wrapper.
            DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector2> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Stack check for DOGetter&lt;Vector2&gt; at index pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector2>), L, pos);
    }

    /// <summary>
    /// Pushes a DOGetter&lt;Vector2&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector2> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a DOSetter&lt;Vector2&gt; backed by a Lua function, or a no-op setter when func is
    /// null.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Vector2> DG_Tweening_Core_DOSetter_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Ignores the incoming Vector2; nothing is written.
            DG.Tweening.Core.DOSetter<UnityEngine.Vector2> fn = delegate(UnityEngine.Vector2 param0)
            {

                return;
            };
            return fn;
        }

        // flag false: wrap func alone and bind Call.
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector2> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // flag true: wrap func with self and bind CallWithSelf.
            DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector2> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Checks the stack value against DOSetter&lt;Vector2&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector2>), L, pos);
    }

    /// <summary>
    /// Pushes a DOSetter&lt;Vector2&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector2> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Vector3 getter factory, with the same branch order: null check first, then flag.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Vector3> DG_Tweening_Core_DOGetter_UnityEngine_Vector3(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // default(Vector3) has all three components zero, so the fallback reads as (0, 0, 0)
            // on every call.
            DG.Tweening.Core.DOGetter<UnityEngine.Vector3> fn = delegate()
            {
                return default(UnityEngine.Vector3);
            };
            return fn;
        }

        // Without self, the Vector3 wrapper invokes func with no table.
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector3> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // With self, the wrapper keeps the table for CallWithSelf.
            DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector3> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Stack check for DOGetter&lt;Vector3&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>), L, pos);
    }

    /// <summary>
    /// Pushes a DOGetter&lt;Vector3&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector3> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Vector3 setter factory; a null func produces a setter that drops every value.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Vector3> DG_Tweening_Core_DOSetter_UnityEngine_Vector3(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // No-op body: the Vector3 argument is accepted and ignored.
            DG.Tweening.Core.DOSetter<UnityEngine.Vector3> fn = delegate(UnityEngine.Vector3 param0)
            {

                return;
            };
            return fn;
        }

        // Call binding; self is unused on this path.
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector3> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // CallWithSelf binding; self is stored in the wrapper.
            DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector3> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Checks the value at pos against DOSetter&lt;Vector3&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>), L, pos);
    }

    /// <summary>
    /// Pushes a DOSetter&lt;Vector3&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector3> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Vector4 getter factory following the same pattern.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Vector4> DG_Tweening_Core_DOGetter_UnityEngine_Vector4(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Fallback returns default(Vector4), meaning all four components are zero.
            DG.Tweening.Core.DOGetter<UnityEngine.Vector4> fn = delegate()
            {
                return default(UnityEngine.Vector4);
            };
            return fn;
        }

        // flag false path for Vector4.
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector4> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // flag true path for Vector4; the table travels with func.
            DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector4> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Stack check for DOGetter&lt;Vector4&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector4>), L, pos);
    }

    /// <summary>
    /// Pushes a DOGetter&lt;Vector4&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector4> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Vector4 setter factory.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Vector4> DG_Tweening_Core_DOSetter_UnityEngine_Vector4(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Discards the Vector4 passed in.
            DG.Tweening.Core.DOSetter<UnityEngine.Vector4> fn = delegate(UnityEngine.Vector4 param0)
            {

                return;
            };
            return fn;
        }

        // Call binding for the Vector4 setter.
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector4> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // CallWithSelf binding for the Vector4 setter.
            DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector4> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Checks the value against DOSetter&lt;Vector4&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector4>), L, pos);
    }

    /// <summary>
    /// Pushes a DOSetter&lt;Vector4&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector4> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Quaternion getter factory.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // default(Quaternion) has x, y, z and w all zero, which differs from
            // Quaternion.identity (0, 0, 0, 1).
            DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> fn = delegate()
            {
                return default(UnityEngine.Quaternion);
            };
            return fn;
        }

        // flag false: Call is bound and self is not kept.
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // flag true: self is kept and CallWithSelf is bound.
            DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Stack check for DOGetter&lt;Quaternion&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>), L, pos);
    }

    /// <summary>
    /// Pushes a DOGetter&lt;Quaternion&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Quaternion setter factory.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // No-op setter: the rotation value is dropped.
            DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> fn = delegate(UnityEngine.Quaternion param0)
            {

                return;
            };
            return fn;
        }

        // Call binding for the Quaternion setter.
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // CallWithSelf binding for the Quaternion setter.
            DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Checks the value against DOSetter&lt;Quaternion&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>), L, pos);
    }

    /// <summary>
    /// Pushes a DOSetter&lt;Quaternion&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Color getter factory.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Color> DG_Tweening_Core_DOGetter_UnityEngine_Color(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // default(Color) has r, g, b and a all zero: black with zero alpha.
            DG.Tweening.Core.DOGetter<UnityEngine.Color> fn = delegate()
            {
                return default(UnityEngine.Color);
            };
            return fn;
        }

        // Binds Call when flag is false.
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_UnityEngine_Color_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Color> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // Binds CallWithSelf with the stored table when flag is true.
            DG_Tweening_Core_DOGetter_UnityEngine_Color_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Color> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Stack check for DOGetter&lt;Color&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Color(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Color>), L, pos);
    }

    /// <summary>
    /// Pushes a DOGetter&lt;Color&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Color(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Color> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Color setter factory.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Color> DG_Tweening_Core_DOSetter_UnityEngine_Color(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The incoming Color is ignored.
            DG.Tweening.Core.DOSetter<UnityEngine.Color> fn = delegate(UnityEngine.Color param0)
            {

                return;
            };
            return fn;
        }

        // Call binding for the Color setter.
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_UnityEngine_Color_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Color> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // CallWithSelf binding for the Color setter.
            DG_Tweening_Core_DOSetter_UnityEngine_Color_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Color> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Checks the value against DOSetter&lt;Color&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Color(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Color>), L, pos);
    }

    /// <summary>
    /// Pushes a DOSetter&lt;Color&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Color(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Color> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Rect getter factory.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Rect> DG_Tweening_Core_DOGetter_UnityEngine_Rect(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // default(Rect) has x, y, width and height all zero.
            DG.Tweening.Core.DOGetter<UnityEngine.Rect> fn = delegate()
            {
                return default(UnityEngine.Rect);
            };
            return fn;
        }

        // flag false path for Rect.
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Rect> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // flag true path for Rect.
            DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Rect> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Stack check for DOGetter&lt;Rect&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Rect(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Rect>), L, pos);
    }

    /// <summary>
    /// Pushes a DOGetter&lt;Rect&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Rect(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Rect> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Rect setter factory.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Rect> DG_Tweening_Core_DOSetter_UnityEngine_Rect(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Drops the Rect value passed in.
            DG.Tweening.Core.DOSetter<UnityEngine.Rect> fn = delegate(UnityEngine.Rect param0)
            {

                return;
            };
            return fn;
        }

        // Call binding for the Rect setter.
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Rect> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // CallWithSelf binding for the Rect setter.
            DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Rect> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Checks the value against DOSetter&lt;Rect&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Rect(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Rect>), L, pos);
    }

    /// <summary>
    /// Pushes a DOSetter&lt;Rect&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Rect(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Rect> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// RectOffset getter factory; RectOffset is a class, so its fallback differs from the struct
    /// cases.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Returns null rather than a default instance, like the string getter, because
            // RectOffset is a reference type.
            DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> fn = delegate()
            {
                return null;
            };
            return fn;
        }

        // Binds Call without self.
        if (!flag)
        {
            DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // Binds CallWithSelf with self.
            DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event fn = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Stack check for DOGetter&lt;RectOffset&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>), L, pos);
    }

    /// <summary>
    /// Pushes a DOGetter&lt;RectOffset&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> o)
    {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// RectOffset setter factory.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // No-op setter: the RectOffset reference, which may be null, is not used.
            DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> fn = delegate(UnityEngine.RectOffset param0)
            {

                return;
            };
            return fn;
        }

        // Call binding for the RectOffset setter.
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> cb = fn.Call;
            fn.method = cb.Method;
            return cb;
        }
        else
        {
            // CallWithSelf binding for the RectOffset setter.
            DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event fn = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> cb = fn.CallWithSelf;
            fn.method = cb.Method;
            return cb;
        }
    }

    /// <summary>
    /// Checks the value against DOSetter&lt;RectOffset&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>), L, pos);
    }

    /// <summary>
    /// Pushes a DOSetter&lt;RectOffset&gt; onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> o)
    {
        ToLua.Push(L, o);
    }
}
