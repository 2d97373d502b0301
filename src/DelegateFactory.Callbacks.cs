/*
 * Turns Lua functions into typed .NET delegates for twenty callback signatures, with a matching
 * check helper and push helper for each. Every factory method follows one path. A null LuaFunction
 * yields a do-nothing delegate of the right shape. Otherwise a per-signature _Event object is
 * built around the function, and also around a self table when flag is true, and the returned
 * delegate is bound to that object's CallWithSelf or Call method. The delegate's MethodInfo is
 * then written back into the object's method field. Check_ methods ask TypeChecker whether a Lua
 * stack slot fits the delegate type, and Push_ methods pass a delegate to ToLua.Push.
 */
using System;
using LuaInterface;

public partial class DelegateFactory
{

    /// <summary>
    /// Builds a CameraCallback from a Lua function. func is tested first, so when it is null, self
    /// and flag are ignored. Each non-null call creates a fresh _Event object, so two calls with
    /// the same func give two delegates with different targets, and those delegates do not compare
    /// equal.
    /// </summary>
    public UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Empty body: invoking the result with any Camera does nothing, so callers get a
            // non-null delegate they can invoke instead of null.
            UnityEngine.Camera.CameraCallback ret = delegate(UnityEngine.Camera param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // With flag true, the wrapper receives the self table along with func. self is not
            // checked here, so a null self reaches the constructor unchanged.
            UnityEngine_Camera_CameraCallback_Event target = new UnityEngine_Camera_CameraCallback_Event(func, self);
            // Method-group conversion binds the delegate to this target instance, so ret.Target is
            // target and ret.Method is the CallWithSelf method.
            UnityEngine.Camera.CameraCallback ret = target.CallWithSelf;
            // Writes the bound MethodInfo back onto the wrapper. This must follow the previous
            // line, because the value is read from the delegate just created.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // With flag false, self is dropped: the wrapper gets only func, and the delegate below
            // binds to Call instead of CallWithSelf.
            UnityEngine_Camera_CameraCallback_Event target = new UnityEngine_Camera_CameraCallback_Event(func);
            UnityEngine.Camera.CameraCallback ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Answers whether the Lua value at index pos of state L fits CameraCallback, using
    /// TypeChecker.CheckDelegateType. No delegate is built here.
    /// </summary>
    bool Check_UnityEngine_Camera_CameraCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Camera.CameraCallback), L, pos);
    }

    /// <summary>
    /// Passes the delegate o to ToLua.Push for state L as it is; no _Event wrapper is created on
    /// this path.
    /// </summary>
    void Push_UnityEngine_Camera_CameraCallback(IntPtr L, UnityEngine.Camera.CameraCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Same three-way choice for AdvertisingIdentifierCallback, whose signature is (string, bool,
    /// string). The flag argument picks the binding only when func is non-null.
    /// </summary>
    public UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback accepts both strings and the bool and discards them, returning nothing.
            UnityEngine.Application.AdvertisingIdentifierCallback ret = delegate(string param0, bool param1, string param2)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // The self table is stored with func in the wrapper for the CallWithSelf path.
            UnityEngine_Application_AdvertisingIdentifierCallback_Event target = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func, self);
            UnityEngine.Application.AdvertisingIdentifierCallback ret = target.CallWithSelf;
            // Records which wrapper method, CallWithSelf here, the returned delegate is bound to.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // Without flag, self is not passed on, even if the caller supplied one.
            UnityEngine_Application_AdvertisingIdentifierCallback_Event target = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func);
            UnityEngine.Application.AdvertisingIdentifierCallback ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for AdvertisingIdentifierCallback at stack slot pos; it only returns TypeChecker's
    /// answer.
    /// </summary>
    bool Check_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), L, pos);
    }

    /// <summary>
    /// Pushes an existing AdvertisingIdentifierCallback; the reverse direction from the factory
    /// above.
    /// </summary>
    void Push_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, UnityEngine.Application.AdvertisingIdentifierCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// LowMemoryCallback takes no arguments, so both the fallback and the bound wrapper methods
    /// have empty parameter lists.
    /// </summary>
    public UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A parameterless no-op, so a null func still yields a callback that can be invoked.
            UnityEngine.Application.LowMemoryCallback ret = delegate()
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: the wrapper holds func and self.
            UnityEngine_Application_LowMemoryCallback_Event target = new UnityEngine_Application_LowMemoryCallback_Event(func, self);
            UnityEngine.Application.LowMemoryCallback ret = target.CallWithSelf;
            // Stores the MethodInfo of CallWithSelf on the wrapper after the binding exists.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: the wrapper holds only func.
            UnityEngine_Application_LowMemoryCallback_Event target = new UnityEngine_Application_LowMemoryCallback_Event(func);
            UnityEngine.Application.LowMemoryCallback ret = target.Call;
            // Here ret.Method is the wrapper's Call method, not CallWithSelf.
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Checks slot pos against the LowMemoryCallback type.
    /// </summary>
    bool Check_UnityEngine_Application_LowMemoryCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LowMemoryCallback), L, pos);
    }

    /// <summary>
    /// Sends o to ToLua.Push for state L without wrapping it.
    /// </summary>
    void Push_UnityEngine_Application_LowMemoryCallback(IntPtr L, UnityEngine.Application.LowMemoryCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds a LogCallback, whose signature is (string, string, LogType). The choice of branch
    /// depends only on whether func is null and on flag.
    /// </summary>
    public UnityEngine.Application.LogCallback UnityEngine_Application_LogCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback ignores both strings and the LogType value.
            UnityEngine.Application.LogCallback ret = delegate(string param0, string param1, UnityEngine.LogType param2)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: self goes into the wrapper together with func.
            UnityEngine_Application_LogCallback_Event target = new UnityEngine_Application_LogCallback_Event(func, self);
            UnityEngine.Application.LogCallback ret = target.CallWithSelf;
            // The method field ends up as the CallWithSelf MethodInfo for this branch.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: single-argument constructor, so the wrapper gets no self table.
            UnityEngine_Application_LogCallback_Event target = new UnityEngine_Application_LogCallback_Event(func);
            UnityEngine.Application.LogCallback ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for LogCallback at index pos of L.
    /// </summary>
    bool Check_UnityEngine_Application_LogCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LogCallback), L, pos);
    }

    /// <summary>
    /// Hands the LogCallback to ToLua.Push unchanged.
    /// </summary>
    void Push_UnityEngine_Application_LogCallback(IntPtr L, UnityEngine.Application.LogCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Func&lt;bool&gt; is the only signature in this class with a return value, so its fallback
    /// must produce one.
    /// </summary>
    public System.Func<bool> System_Func_bool(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            System.Func<bool> ret = delegate()
            {
                // Fixed result: with func null, invoking ret() gives false every time, whatever
                // the caller expects.
                return false;
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: the wrapper holds func and self, and its CallWithSelf supplies the bool
            // result.
            System_Func_bool_Event target = new System_Func_bool_Event(func, self);
            System.Func<bool> ret = target.CallWithSelf;
            // Stores the bound MethodInfo, CallWithSelf, on the wrapper.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: the wrapper holds only func, and its Call supplies the bool.
            System_Func_bool_Event target = new System_Func_bool_Event(func);
            System.Func<bool> ret = target.Call;
            // Here the stored MethodInfo is that of Call.
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Func&lt;bool&gt; at slot pos.
    /// </summary>
    bool Check_System_Func_bool(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Func<bool>), L, pos);
    }

    /// <summary>
    /// Pushes a Func&lt;bool&gt; through ToLua.Push.
    /// </summary>
    void Push_System_Func_bool(IntPtr L, System.Func<bool> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds a PCMReaderCallback, which receives a float array.
    /// </summary>
    public UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback neither reads nor writes param0, so the array keeps exactly the values
            // it held when it was passed in.
            UnityEngine.AudioClip.PCMReaderCallback ret = delegate(float[] param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: the wrapper holds func and self.
            UnityEngine_AudioClip_PCMReaderCallback_Event target = new UnityEngine_AudioClip_PCMReaderCallback_Event(func, self);
            UnityEngine.AudioClip.PCMReaderCallback ret = target.CallWithSelf;
            // Records CallWithSelf as the bound method.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: the wrapper holds only func.
            UnityEngine_AudioClip_PCMReaderCallback_Event target = new UnityEngine_AudioClip_PCMReaderCallback_Event(func);
            UnityEngine.AudioClip.PCMReaderCallback ret = target.Call;
            // Records Call as the bound method.
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for PCMReaderCallback at index pos.
    /// </summary>
    bool Check_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMReaderCallback), L, pos);
    }

    /// <summary>
    /// Passes the PCMReaderCallback on to ToLua.Push.
    /// </summary>
    void Push_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, UnityEngine.AudioClip.PCMReaderCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds a PCMSetPositionCallback, whose single int argument is ignored on the null path.
    /// </summary>
    public UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A no-op for any int, including zero and negative values.
            UnityEngine.AudioClip.PCMSetPositionCallback ret = delegate(int param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: the wrapper holds self as well as func.
            UnityEngine_AudioClip_PCMSetPositionCallback_Event target = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func, self);
            UnityEngine.AudioClip.PCMSetPositionCallback ret = target.CallWithSelf;
            // Stores the CallWithSelf MethodInfo.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: the wrapper holds func alone.
            UnityEngine_AudioClip_PCMSetPositionCallback_Event target = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func);
            UnityEngine.AudioClip.PCMSetPositionCallback ret = target.Call;
            // Stores the Call MethodInfo.
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for PCMSetPositionCallback.
    /// </summary>
    bool Check_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), L, pos);
    }

    /// <summary>
    /// Pushes the PCMSetPositionCallback with ToLua.Push.
    /// </summary>
    void Push_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, UnityEngine.AudioClip.PCMSetPositionCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds an Action&lt;AsyncOperation&gt;. A null func gives an action that ignores the
    /// operation passed to it.
    /// </summary>
    public System.Action<UnityEngine.AsyncOperation> System_Action_UnityEngine_AsyncOperation(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            System.Action<UnityEngine.AsyncOperation> ret = delegate(UnityEngine.AsyncOperation param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: the wrapper receives func and self.
            System_Action_UnityEngine_AsyncOperation_Event target = new System_Action_UnityEngine_AsyncOperation_Event(func, self);
            System.Action<UnityEngine.AsyncOperation> ret = target.CallWithSelf;
            // The bound method stored here is CallWithSelf.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: the wrapper receives func only.
            System_Action_UnityEngine_AsyncOperation_Event target = new System_Action_UnityEngine_AsyncOperation_Event(func);
            System.Action<UnityEngine.AsyncOperation> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Action&lt;AsyncOperation&gt; at slot pos.
    /// </summary>
    bool Check_System_Action_UnityEngine_AsyncOperation(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.AsyncOperation>), L, pos);
    }

    /// <summary>
    /// Pushes the action through ToLua.Push.
    /// </summary>
    void Push_System_Action_UnityEngine_AsyncOperation(IntPtr L, System.Action<UnityEngine.AsyncOperation> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds the non-generic Framework.Callback, which takes no arguments, using the same null,
    /// self and plain branches.
    /// </summary>
    public Framework.Callback Framework_Callback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A parameterless no-op used when func is null.
            Framework.Callback ret = delegate()
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: func and self are both kept.
            Framework_Callback_Event target = new Framework_Callback_Event(func, self);
            Framework.Callback ret = target.CallWithSelf;
            // Writes back the CallWithSelf MethodInfo.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: only func is kept.
            Framework_Callback_Event target = new Framework_Callback_Event(func);
            Framework.Callback ret = target.Call;
            // Writes back the Call MethodInfo.
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Framework.Callback; the generic Callback&lt;NetStatus&gt; below has its own
    /// separate check.
    /// </summary>
    bool Check_Framework_Callback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Framework.Callback), L, pos);
    }

    /// <summary>
    /// Pushes the Framework.Callback.
    /// </summary>
    void Push_Framework_Callback(IntPtr L, Framework.Callback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds a Framework.Callback&lt;NetStatus&gt;, a separate delegate type from the non-generic
    /// Callback above, with its own wrapper class.
    /// </summary>
    public Framework.Callback<Framework.Net.NetStatus> Framework_Callback_Framework_Net_NetStatus(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Ignores whatever NetStatus value is passed when func is null.
            Framework.Callback<Framework.Net.NetStatus> ret = delegate(Framework.Net.NetStatus param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: func and self go into the wrapper.
            Framework_Callback_Framework_Net_NetStatus_Event target = new Framework_Callback_Framework_Net_NetStatus_Event(func, self);
            Framework.Callback<Framework.Net.NetStatus> ret = target.CallWithSelf;
            // Stores CallWithSelf as the bound method.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: func alone goes into the wrapper.
            Framework_Callback_Framework_Net_NetStatus_Event target = new Framework_Callback_Framework_Net_NetStatus_Event(func);
            Framework.Callback<Framework.Net.NetStatus> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Callback&lt;NetStatus&gt; at slot pos.
    /// </summary>
    bool Check_Framework_Callback_Framework_Net_NetStatus(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Framework.Callback<Framework.Net.NetStatus>), L, pos);
    }

    /// <summary>
    /// Pushes the Callback&lt;NetStatus&gt; through ToLua.Push.
    /// </summary>
    void Push_Framework_Callback_Framework_Net_NetStatus(IntPtr L, Framework.Callback<Framework.Net.NetStatus> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds a System.AsyncCallback, which receives an IAsyncResult.
    /// </summary>
    public System.AsyncCallback System_AsyncCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback ignores the IAsyncResult, so it does not read anything from the result
            // object.
            System.AsyncCallback ret = delegate(System.IAsyncResult param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: the wrapper holds func and self.
            System_AsyncCallback_Event target = new System_AsyncCallback_Event(func, self);
            System.AsyncCallback ret = target.CallWithSelf;
            // Records CallWithSelf.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: the wrapper holds func only.
            System_AsyncCallback_Event target = new System_AsyncCallback_Event(func);
            System.AsyncCallback ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for AsyncCallback.
    /// </summary>
    bool Check_System_AsyncCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.AsyncCallback), L, pos);
    }

    /// <summary>
    /// Pushes the AsyncCallback.
    /// </summary>
    void Push_System_AsyncCallback(IntPtr L, System.AsyncCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds an Action&lt;ActiveEventType&gt;. On the null path the enum value passed in is
    /// discarded.
    /// </summary>
    public System.Action<ActiveEventType> System_Action_ActiveEventType(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            System.Action<ActiveEventType> ret = delegate(ActiveEventType param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: self is kept with func.
            System_Action_ActiveEventType_Event target = new System_Action_ActiveEventType_Event(func, self);
            System.Action<ActiveEventType> ret = target.CallWithSelf;
            // Stores the CallWithSelf MethodInfo.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: self is not kept.
            System_Action_ActiveEventType_Event target = new System_Action_ActiveEventType_Event(func);
            System.Action<ActiveEventType> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Action&lt;ActiveEventType&gt; at slot pos.
    /// </summary>
    bool Check_System_Action_ActiveEventType(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<ActiveEventType>), L, pos);
    }

    /// <summary>
    /// Pushes the action.
    /// </summary>
    void Push_System_Action_ActiveEventType(IntPtr L, System.Action<ActiveEventType> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds a UnityAction&lt;Vector2&gt;, a Unity delegate type that is distinct from
    /// Action&lt;Vector2&gt; and therefore has its own wrapper.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.Vector2> UnityEngine_Events_UnityAction_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The Vector2 argument is ignored when func is null.
            UnityEngine.Events.UnityAction<UnityEngine.Vector2> ret = delegate(UnityEngine.Vector2 param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: func and self are wrapped together.
            UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event target = new UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.Vector2> ret = target.CallWithSelf;
            // Records CallWithSelf.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: func is wrapped alone.
            UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event target = new UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.Vector2> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for UnityAction&lt;Vector2&gt;.
    /// </summary>
    bool Check_UnityEngine_Events_UnityAction_UnityEngine_Vector2(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.Vector2>), L, pos);
    }

    /// <summary>
    /// Pushes the UnityAction&lt;Vector2&gt;.
    /// </summary>
    void Push_UnityEngine_Events_UnityAction_UnityEngine_Vector2(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.Vector2> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds an Action&lt;GameObject&gt;. The one-argument GameObject and the two-argument
    /// GameObject plus int variants below use separate wrappers.
    /// </summary>
    public System.Action<UnityEngine.GameObject> System_Action_UnityEngine_GameObject(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback ignores the GameObject, whether or not it is null.
            System.Action<UnityEngine.GameObject> ret = delegate(UnityEngine.GameObject param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: self accompanies func.
            System_Action_UnityEngine_GameObject_Event target = new System_Action_UnityEngine_GameObject_Event(func, self);
            System.Action<UnityEngine.GameObject> ret = target.CallWithSelf;
            // Stores the CallWithSelf MethodInfo.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            System_Action_UnityEngine_GameObject_Event target = new System_Action_UnityEngine_GameObject_Event(func);
            System.Action<UnityEngine.GameObject> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Action&lt;GameObject&gt;.
    /// </summary>
    bool Check_System_Action_UnityEngine_GameObject(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject>), L, pos);
    }

    /// <summary>
    /// Pushes the Action&lt;GameObject&gt;.
    /// </summary>
    void Push_System_Action_UnityEngine_GameObject(IntPtr L, System.Action<UnityEngine.GameObject> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds an Action&lt;GameObject, int&gt;, the only two-argument generic Action in this class.
    /// </summary>
    public System.Action<UnityEngine.GameObject, int> System_Action_UnityEngine_GameObject_int(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Both the GameObject and the int are discarded on the null path.
            System.Action<UnityEngine.GameObject, int> ret = delegate(UnityEngine.GameObject param0, int param1)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: func and self are stored.
            System_Action_UnityEngine_GameObject_int_Event target = new System_Action_UnityEngine_GameObject_int_Event(func, self);
            System.Action<UnityEngine.GameObject, int> ret = target.CallWithSelf;
            // Records CallWithSelf.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: only func is stored.
            System_Action_UnityEngine_GameObject_int_Event target = new System_Action_UnityEngine_GameObject_int_Event(func);
            System.Action<UnityEngine.GameObject, int> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Action&lt;GameObject, int&gt; at slot pos.
    /// </summary>
    bool Check_System_Action_UnityEngine_GameObject_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject, int>), L, pos);
    }

    /// <summary>
    /// Pushes the two-argument action.
    /// </summary>
    void Push_System_Action_UnityEngine_GameObject_int(IntPtr L, System.Action<UnityEngine.GameObject, int> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds an Action&lt;UnityEngine.Object&gt;; compare Action&lt;object&gt; below, which takes
    /// any .NET object and has its own wrapper type.
    /// </summary>
    public System.Action<UnityEngine.Object> System_Action_UnityEngine_Object(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback ignores the UnityEngine.Object argument.
            System.Action<UnityEngine.Object> ret = delegate(UnityEngine.Object param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: the wrapper keeps self with func.
            System_Action_UnityEngine_Object_Event target = new System_Action_UnityEngine_Object_Event(func, self);
            System.Action<UnityEngine.Object> ret = target.CallWithSelf;
            // Stores CallWithSelf.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            System_Action_UnityEngine_Object_Event target = new System_Action_UnityEngine_Object_Event(func);
            System.Action<UnityEngine.Object> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Action&lt;UnityEngine.Object&gt;.
    /// </summary>
    bool Check_System_Action_UnityEngine_Object(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Object>), L, pos);
    }

    /// <summary>
    /// Pushes the action.
    /// </summary>
    void Push_System_Action_UnityEngine_Object(IntPtr L, System.Action<UnityEngine.Object> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds an Action&lt;AssetBundle&gt;. When func is null, the bundle passed in is not used.
    /// </summary>
    public System.Action<UnityEngine.AssetBundle> System_Action_UnityEngine_AssetBundle(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            System.Action<UnityEngine.AssetBundle> ret = delegate(UnityEngine.AssetBundle param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: func and self are kept together.
            System_Action_UnityEngine_AssetBundle_Event target = new System_Action_UnityEngine_AssetBundle_Event(func, self);
            System.Action<UnityEngine.AssetBundle> ret = target.CallWithSelf;
            // Records the CallWithSelf MethodInfo.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: func is kept alone.
            System_Action_UnityEngine_AssetBundle_Event target = new System_Action_UnityEngine_AssetBundle_Event(func);
            System.Action<UnityEngine.AssetBundle> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Action&lt;AssetBundle&gt;.
    /// </summary>
    bool Check_System_Action_UnityEngine_AssetBundle(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.AssetBundle>), L, pos);
    }

    /// <summary>
    /// Pushes the Action&lt;AssetBundle&gt;.
    /// </summary>
    void Push_System_Action_UnityEngine_AssetBundle(IntPtr L, System.Action<UnityEngine.AssetBundle> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds an Action&lt;object&gt;, with the same three branches as every other factory here.
    /// </summary>
    public System.Action<object> System_Action_object(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Accepts any object, including null, and does nothing.
            System.Action<object> ret = delegate(object param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: the wrapper gets func and self.
            System_Action_object_Event target = new System_Action_object_Event(func, self);
            System.Action<object> ret = target.CallWithSelf;
            // Stores CallWithSelf.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            System_Action_object_Event target = new System_Action_object_Event(func);
            System.Action<object> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Action&lt;object&gt; at slot pos.
    /// </summary>
    bool Check_System_Action_object(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<object>), L, pos);
    }

    /// <summary>
    /// Pushes the Action&lt;object&gt;.
    /// </summary>
    void Push_System_Action_object(IntPtr L, System.Action<object> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds an Action&lt;UnityEngine.Object[]&gt;. The trailing s in the method and wrapper names
    /// stands for the array type.
    /// </summary>
    public System.Action<UnityEngine.Object[]> System_Action_UnityEngine_Objects(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback ignores the array, whether it is empty, null or filled.
            System.Action<UnityEngine.Object[]> ret = delegate(UnityEngine.Object[] param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: self is wrapped with func.
            System_Action_UnityEngine_Objects_Event target = new System_Action_UnityEngine_Objects_Event(func, self);
            System.Action<UnityEngine.Object[]> ret = target.CallWithSelf;
            // Records CallWithSelf.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: func alone is wrapped.
            System_Action_UnityEngine_Objects_Event target = new System_Action_UnityEngine_Objects_Event(func);
            System.Action<UnityEngine.Object[]> ret = target.Call;
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for Action&lt;UnityEngine.Object[]&gt;.
    /// </summary>
    bool Check_System_Action_UnityEngine_Objects(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Object[]>), L, pos);
    }

    /// <summary>
    /// Pushes the array action.
    /// </summary>
    void Push_System_Action_UnityEngine_Objects(IntPtr L, System.Action<UnityEngine.Object[]> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds a RectTransform.ReapplyDrivenProperties delegate, the last of the twenty signatures,
    /// using the same null, self and plain branches.
    /// </summary>
    public UnityEngine.RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenProperties(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The RectTransform argument is ignored when func is null.
            UnityEngine.RectTransform.ReapplyDrivenProperties ret = delegate(UnityEngine.RectTransform param0)
            {
            };

            return ret;
        }
        else if (flag)
        {
            // flag true: func and self are both stored in the wrapper.
            UnityEngine_RectTransform_ReapplyDrivenProperties_Event target = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func, self);
            UnityEngine.RectTransform.ReapplyDrivenProperties ret = target.CallWithSelf;
            // Stores the CallWithSelf MethodInfo on the wrapper.
            target.method = ret.Method;
            return ret;
        }
        else
        {
            // flag false: only func is stored.
            UnityEngine_RectTransform_ReapplyDrivenProperties_Event target = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func);
            UnityEngine.RectTransform.ReapplyDrivenProperties ret = target.Call;
            // Stores the Call MethodInfo.
            target.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Type test for ReapplyDrivenProperties at index pos of L.
    /// </summary>
    bool Check_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), L, pos);
    }

    /// <summary>
    /// Pushes the ReapplyDrivenProperties delegate through ToLua.Push.
    /// </summary>
    void Push_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, UnityEngine.RectTransform.ReapplyDrivenProperties o)
    {
        ToLua.Push(L, o);
    }
}
