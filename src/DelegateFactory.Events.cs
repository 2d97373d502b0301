/*
 * Lets .NET delegates run Lua functions. LuaEvent.Run builds the argument array and makes the
 * call, and To turns the first value the function returns into the delegate's return type.
 * ActionEvent and FuncEvent, each with zero to four typed parameters, expose Call and CallWithSelf
 * in exactly the shape of a delegate's Invoke. Each X_Event subclass fixes the type arguments for
 * one delegate type. DelegateFactory.Bind later finds one of those two methods by name, so the
 * method names and parameter lists here must match the delegate they back.
 */
using System;
using LuaInterface;

/// <summary>
/// The Lua side of each delegate type DelegateFactory registers: X_Event wraps a Lua function (and the
/// self table when flag is set) with Call / CallWithSelf of the delegate's signature. The calls are
/// synchronous; a returned value is converted to the delegate's return type.
/// </summary>
public partial class DelegateFactory
{
    /// <summary>
    /// Base of every wrapper. It keeps no state of its own and reads the func and self fields it
    /// inherits from LuaDelegate on each call.
    /// </summary>
    public class LuaEvent : LuaDelegate
    {
        /// <summary>
        /// The self table is stored as given. The DelegateFactory methods pass null here unless the
        /// caller asked for a self call.
        /// </summary>
        public LuaEvent(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// The common path of every Call and CallWithSelf. withSelf puts the self table in front of
        /// the arguments, and results chooses between a call that drops what Lua returns and
        /// LazyCall, whose returned array To then reads. It returns null for an action, and also
        /// when no function is held.
        /// </summary>
        protected object[] Run(bool withSelf, bool results, params object[] args)
        {
            // With no function the wrapper does nothing: actions just return, and FuncEvent
            // callers get null results, which To turns into default(R), e.g. false for
            // System_Func_bool_Event.
            if (func == null)
            {
                return null;
            }
            // Self goes first so that a Lua function defined with a colon receives it as its self
            // parameter. For two arguments (a1, a2) the array passed becomes (self, a1, a2).
            if (withSelf)
            {
                // A new array one longer than args is built, so the caller's params array is left
                // unchanged.
                object[] a = new object[args.Length + 1];
                a[0] = self;
                args.CopyTo(a, 1);
                args = a;
            }
            // Actions skip collecting results, so nothing the Lua function returns reaches the
            // caller.
            if (!results)
            {
                func.Call(args);
                return null;
            }
            // The returned array is handed straight to To, which treats a null or empty array as
            // no result.
            return func.LazyCall(args);
        }

        /// <summary>
        /// Turns the first Lua return value into R and ignores any further values. A value whose
        /// boxed type differs from R, such as a number for an int, char or enum result, goes
        /// through the conversions below.
        /// </summary>
        protected static R To<R>(object[] results)
        {
            object r = results != null && results.Length > 0 ? results[0] : null;
            // A missing result gives default(R) (0, false or null). A value already of type R,
            // such as a Vector3 from a getter, comes back through a plain cast.
            if (r == null || r is R)
            {
                return r == null ? default(R) : (R)r;
            }
            // Chars get their own case because Convert.ChangeType cannot make a char from a
            // floating-point number. A string gives its first character, and a number is read as a
            // character code, e.g. 65.0 -> 65 -> 'A'.
            if (typeof(R) == typeof(char))
            {
                return (R)(object)(r is string ? ((string)r)[0] : Convert.ToChar(Convert.ToInt64(r)));
            }
            // Enums are built from the whole number, so a Lua value of 4 for ActiveEventType
            // becomes Death. A number with no named member still yields an enum value without
            // error.
            if (typeof(R).IsEnum)
            {
                return (R)Enum.ToObject(typeof(R), Convert.ToInt64(r));
            }
            // Everything else goes through IConvertible: a result of 3.0 for an int becomes 3,
            // with halves rounded to even (2.5 -> 2). A value that is neither an R nor
            // convertible, such as a table for a Vector3 result, raises InvalidCastException here.
            return (R)Convert.ChangeType(r, typeof(R));
        }
    }

    /// <summary>
    /// Parameterless action. Bind looks up Call and CallWithSelf by name on every wrapper, so these
    /// names must stay as they are.
    /// </summary>
    public class ActionEvent : LuaEvent
    {
        public ActionEvent(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }

        /// <summary>
        /// Matches delegates with no parameters and no return value, such as System.Action,
        /// UnityAction and DOTween's TweenCallback.
        /// </summary>
        public void Call()
        {
            Run(false, false);
        }

        /// <summary>
        /// Bound instead of Call when the factory flag is set and a function exists. The Lua
        /// function then receives only the self table.
        /// </summary>
        public void CallWithSelf()
        {
            Run(true, false);
        }
    }

    /// <summary>
    /// One-parameter action. The arguments are boxed into the params array in order, so value types
    /// such as int or float go to the Lua call as boxed objects.
    /// </summary>
    public class ActionEvent<T1> : LuaEvent
    {
        public ActionEvent(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }

        public void Call(T1 a1)
        {
            Run(false, false, a1);
        }

        public void CallWithSelf(T1 a1)
        {
            Run(true, false, a1);
        }
    }

    public class ActionEvent<T1, T2> : LuaEvent
    {
        public ActionEvent(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }

        public void Call(T1 a1, T2 a2)
        {
            Run(false, false, a1, a2);
        }

        public void CallWithSelf(T1 a1, T2 a2)
        {
            Run(true, false, a1, a2);
        }
    }

    /// <summary>
    /// Three-parameter form. It mirrors the (string, string, LogType) shape of
    /// Application.LogCallback and the (string, bool, string) shape of
    /// AdvertisingIdentifierCallback.
    /// </summary>
    public class ActionEvent<T1, T2, T3> : LuaEvent
    {
        public ActionEvent(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }

        public void Call(T1 a1, T2 a2, T3 a3)
        {
            Run(false, false, a1, a2, a3);
        }

        public void CallWithSelf(T1 a1, T2 a2, T3 a3)
        {
            Run(true, false, a1, a2, a3);
        }
    }

    /// <summary>
    /// Four-parameter form. StateControl_SwitchForState_Event is its only subclass in this file.
    /// </summary>
    public class ActionEvent<T1, T2, T3, T4> : LuaEvent
    {
        public ActionEvent(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }

        public void Call(T1 a1, T2 a2, T3 a3, T4 a4)
        {
            Run(false, false, a1, a2, a3, a4);
        }

        public void CallWithSelf(T1 a1, T2 a2, T3 a3, T4 a4)
        {
            Run(true, false, a1, a2, a3, a4);
        }
    }

    /// <summary>
    /// Parameterless function. Run is asked for results and To converts the first one, so a Lua
    /// getter that returns nothing yields default(R).
    /// </summary>
    public class FuncEvent<R> : LuaEvent
    {
        public FuncEvent(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }

        public R Call()
        {
            return To<R>(Run(false, true));
        }

        public R CallWithSelf()
        {
            return To<R>(Run(true, true));
        }
    }

    /// <summary>
    /// One parameter and a result, e.g. Predicate&lt;int&gt; as FuncEvent&lt;int, bool&gt; and
    /// Func&lt;int, int&gt; as FuncEvent&lt;int, int&gt;.
    /// </summary>
    public class FuncEvent<T1, R> : LuaEvent
    {
        public FuncEvent(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }

        public R Call(T1 a1)
        {
            return To<R>(Run(false, true, a1));
        }

        public R CallWithSelf(T1 a1)
        {
            return To<R>(Run(true, true, a1));
        }
    }

    /// <summary>
    /// Two parameters and a result. System.Comparison&lt;int&gt; uses it, so its Lua function must
    /// return a number whose sign orders the pair; To converts that number to int.
    /// </summary>
    public class FuncEvent<T1, T2, R> : LuaEvent
    {
        public FuncEvent(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }

        public R Call(T1 a1, T2 a2)
        {
            return To<R>(Run(false, true, a1, a2));
        }

        public R CallWithSelf(T1 a1, T2 a2)
        {
            return To<R>(Run(true, true, a1, a2));
        }
    }

    /// <summary>
    /// Three parameters and a result. InputField.OnValidateInput (text, character index, added
    /// character) returning char is its one user, which is why To has a char case.
    /// </summary>
    public class FuncEvent<T1, T2, T3, R> : LuaEvent
    {
        public FuncEvent(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }

        public R Call(T1 a1, T2 a2, T3 a3)
        {
            return To<R>(Run(false, true, a1, a2, a3));
        }

        public R CallWithSelf(T1 a1, T2 a2, T3 a3)
        {
            return To<R>(Run(true, true, a1, a2, a3));
        }
    }

    /// <summary>
    /// Each subclass below adds nothing but a fixed set of type arguments for one delegate type.
    /// Those arguments must equal the delegate's parameter and return types, or the CreateDelegate
    /// call in Bind throws ArgumentException.
    /// </summary>
    public class UnityEngine_Camera_CameraCallback_Event : ActionEvent<UnityEngine.Camera>
    {
        public UnityEngine_Camera_CameraCallback_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class UnityEngine_Application_AdvertisingIdentifierCallback_Event : ActionEvent<string, bool, string>
    {
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// LowMemoryCallback takes no arguments, so it derives from the parameterless ActionEvent.
    /// </summary>
    public class UnityEngine_Application_LowMemoryCallback_Event : ActionEvent
    {
        public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class UnityEngine_Application_LogCallback_Event : ActionEvent<string, string, UnityEngine.LogType>
    {
        public UnityEngine_Application_LogCallback_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// Func&lt;bool&gt;: a Lua function that returns nothing, or no function at all, reads as
    /// false.
    /// </summary>
    public class System_Func_bool_Event : FuncEvent<bool>
    {
        public System_Func_bool_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// PCMReaderCallback and PCMSetPositionCallback are AudioClip's streaming callbacks; the first
    /// receives the sample buffer and the second the new position.
    /// </summary>
    public class UnityEngine_AudioClip_PCMReaderCallback_Event : ActionEvent<float[]>
    {
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class UnityEngine_AudioClip_PCMSetPositionCallback_Event : ActionEvent<int>
    {
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Action_UnityEngine_AsyncOperation_Event : ActionEvent<UnityEngine.AsyncOperation>
    {
        public System_Action_UnityEngine_AsyncOperation_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class Framework_Callback_Event : ActionEvent
    {
        public Framework_Callback_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class Framework_Callback_Framework_Net_NetStatus_Event : ActionEvent<Framework.Net.NetStatus>
    {
        public Framework_Callback_Framework_Net_NetStatus_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// The Lua function runs on whichever thread invokes the AsyncCallback, because Run calls it
    /// directly with no hand-off.
    /// </summary>
    public class System_AsyncCallback_Event : ActionEvent<IAsyncResult>
    {
        public System_AsyncCallback_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// The enum argument goes into the argument array boxed as an ActiveEventType, not converted to
    /// its number.
    /// </summary>
    public class System_Action_ActiveEventType_Event : ActionEvent<ActiveEventType>
    {
        public System_Action_ActiveEventType_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event : ActionEvent<UnityEngine.Vector2>
    {
        public UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Action_UnityEngine_GameObject_Event : ActionEvent<UnityEngine.GameObject>
    {
        public System_Action_UnityEngine_GameObject_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Action_UnityEngine_GameObject_int_Event : ActionEvent<UnityEngine.GameObject, int>
    {
        public System_Action_UnityEngine_GameObject_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Action_UnityEngine_Object_Event : ActionEvent<UnityEngine.Object>
    {
        public System_Action_UnityEngine_Object_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Action_UnityEngine_AssetBundle_Event : ActionEvent<UnityEngine.AssetBundle>
    {
        public System_Action_UnityEngine_AssetBundle_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Action_object_Event : ActionEvent<object>
    {
        public System_Action_object_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// The Object[] goes to Lua as one argument, the array itself. Inside the generic Call, T1 is
    /// not known to be an array, so it becomes a single element of the params array.
    /// </summary>
    public class System_Action_UnityEngine_Objects_Event : ActionEvent<UnityEngine.Object[]>
    {
        public System_Action_UnityEngine_Objects_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class UnityEngine_RectTransform_ReapplyDrivenProperties_Event : ActionEvent<UnityEngine.RectTransform>
    {
        public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Action_Event : ActionEvent
    {
        public System_Action_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class UnityEngine_Events_UnityAction_Event : ActionEvent
    {
        public UnityEngine_Events_UnityAction_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Predicate_int_Event : FuncEvent<int, bool>
    {
        public System_Predicate_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Action_int_Event : ActionEvent<int>
    {
        public System_Action_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Comparison_int_Event : FuncEvent<int, int, int>
    {
        public System_Comparison_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class System_Func_int_int_Event : FuncEvent<int, int>
    {
        public System_Func_int_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_TweenCallback_Event : ActionEvent
    {
        public DG_Tweening_TweenCallback_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// DOTween getter and setter pairs. A getter's Lua result is converted by To, and a setter's
    /// argument is passed on as it is.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_float_Event : FuncEvent<float>
    {
        public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_float_Event : ActionEvent<float>
    {
        public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_double_Event : FuncEvent<double>
    {
        public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_double_Event : ActionEvent<double>
    {
        public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_int_Event : FuncEvent<int>
    {
        public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_int_Event : ActionEvent<int>
    {
        public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// For uint and ulong getters a negative Lua number makes Convert.ChangeType throw
    /// OverflowException instead of wrapping around.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_uint_Event : FuncEvent<uint>
    {
        public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_uint_Event : ActionEvent<uint>
    {
        public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_long_Event : FuncEvent<long>
    {
        public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_long_Event : ActionEvent<long>
    {
        public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_ulong_Event : FuncEvent<ulong>
    {
        public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_ulong_Event : ActionEvent<ulong>
    {
        public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_string_Event : FuncEvent<string>
    {
        public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_string_Event : ActionEvent<string>
    {
        public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// The Vector, Quaternion, Color, Rect and RectOffset getters need the Lua function to return a
    /// value already of that type, because To has no conversion from tables to them.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event : FuncEvent<UnityEngine.Vector2>
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event : ActionEvent<UnityEngine.Vector2>
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event : FuncEvent<UnityEngine.Vector3>
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event : ActionEvent<UnityEngine.Vector3>
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event : FuncEvent<UnityEngine.Vector4>
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event : ActionEvent<UnityEngine.Vector4>
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event : FuncEvent<UnityEngine.Quaternion>
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event : ActionEvent<UnityEngine.Quaternion>
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_UnityEngine_Color_Event : FuncEvent<UnityEngine.Color>
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_UnityEngine_Color_Event : ActionEvent<UnityEngine.Color>
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event : FuncEvent<UnityEngine.Rect>
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event : ActionEvent<UnityEngine.Rect>
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event : FuncEvent<UnityEngine.RectOffset>
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event : ActionEvent<UnityEngine.RectOffset>
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// Its Lua function returns the character to insert. A string result gives its first character,
    /// and a number is read as a character code.
    /// </summary>
    public class UnityEngine_UI_InputField_OnValidateInput_Event : FuncEvent<string, int, char, char>
    {
        public UnityEngine_UI_InputField_OnValidateInput_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class UnityEngine_Events_UnityAction_float_Event : ActionEvent<float>
    {
        public UnityEngine_Events_UnityAction_float_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class UnityEngine_Events_UnityAction_bool_Event : ActionEvent<bool>
    {
        public UnityEngine_Events_UnityAction_bool_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class UnityEngine_Canvas_WillRenderCanvases_Event : ActionEvent
    {
        public UnityEngine_Canvas_WillRenderCanvases_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// The only four-argument wrapper. Its two IBase and two object arguments must line up with
    /// StateControl.SwitchForState for Bind to succeed.
    /// </summary>
    public class StateControl_SwitchForState_Event : ActionEvent<IBase, IBase, object, object>
    {
        public StateControl_SwitchForState_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// The four Spine renderer wrappers share the one ActionEvent&lt;SkeletonRenderer&gt; shape.
    /// Each is still its own type, so every delegate type has its own wrapper class.
    /// </summary>
    public class Spine_Unity_UpdateBonesDelegate_Event : ActionEvent<Spine.Unity.SkeletonRenderer>
    {
        public Spine_Unity_UpdateBonesDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event : ActionEvent<Spine.Unity.SkeletonRenderer>
    {
        public Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class Spine_Unity_MeshGeneratorDelegate_Event : ActionEvent<Spine.Unity.SkeletonRenderer>
    {
        public Spine_Unity_MeshGeneratorDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class Spine_Unity_SkeletonRenderer_InstructionDelegate_Event : ActionEvent<Spine.Unity.SkeletonRenderer>
    {
        public Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    /// <summary>
    /// Track entry callbacks receive the affected Spine.TrackEntry; the event variant below also
    /// receives the Spine.Event that fired.
    /// </summary>
    public class Spine_AnimationState_TrackEntryDelegate_Event : ActionEvent<Spine.TrackEntry>
    {
        public Spine_AnimationState_TrackEntryDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }

    public class Spine_AnimationState_TrackEntryEventDelegate_Event : ActionEvent<Spine.TrackEntry, Spine.Event>
    {
        public Spine_AnimationState_TrackEntryEventDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
        {
        }
    }
}
