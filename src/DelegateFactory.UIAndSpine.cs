/*
 * Builds .NET delegates backed by Lua functions for UI, state and Spine delegate types. Each
 * factory method wraps the function in the matching X_Event wrapper and hands it to Bind, which
 * creates the delegate over that wrapper's Call or CallWithSelf. For each delegate type, a Check_
 * method asks TypeChecker whether a Lua stack slot holds that type, and a Push_ method puts such a
 * delegate on the Lua stack through ToLua. dict maps a delegate Type to a DelegateCreate, and the
 * factory methods all have that signature.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public partial class DelegateFactory
{
    /// <summary>
    /// The shape of every factory method in this class, so each can be stored in dict: the Lua
    /// function, its self table and whether self is passed first.
    /// </summary>
    public delegate Delegate DelegateCreate(LuaFunction func, LuaTable self, bool flag);

    /// <summary>
    /// The factory of each delegate type, filled by Register.
    /// </summary>
    public static Dictionary<Type, DelegateCreate> dict = new Dictionary<Type, DelegateCreate>();

    /// <summary>
    /// The factory methods are instance methods, so a DelegateCreate for one of them needs an
    /// instance such as this one.
    /// </summary>
    static DelegateFactory factory = new DelegateFactory();

    /// <summary>
    /// A delegate of type T on target: CallWithSelf when flag (self passed first), else Call. With no
    /// function the delegate does nothing and returns the default value.
    /// </summary>
    static T Bind<T>(LuaEvent target, bool flag) where T : class
    {
        // CreateDelegate looks the method up by name on the wrapper's runtime type. It throws
        // ArgumentException if the parameters or return type do not match T, so a mismatched
        // wrapper fails when the delegate is created, not when it is called.
        Delegate d = Delegate.CreateDelegate(typeof(T), target, flag ? "CallWithSelf" : "Call");
        // The wrapper keeps the MethodInfo it was bound to in the method field it inherits.
        target.method = d.Method;
        // d was created as a T, so this cast does not give null here.
        return d as T;
    }

    public UnityEngine.UI.InputField.OnValidateInput UnityEngine_UI_InputField_OnValidateInput(LuaFunction func, LuaTable self, bool flag)
    {
        // self is kept only when flag is set, and CallWithSelf is chosen only when a function also
        // exists. With flag set but no function, the plain Call is bound and the delegate returns
        // default(char).
        return Bind<UnityEngine.UI.InputField.OnValidateInput>(new UnityEngine_UI_InputField_OnValidateInput_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_UnityEngine_UI_InputField_OnValidateInput(IntPtr L, int pos)
    {
        // True when the Lua value at stack index pos can serve as an OnValidateInput; the test
        // itself is left to TypeChecker.CheckDelegateType.
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.UI.InputField.OnValidateInput), L, pos);
    }

    void Push_UnityEngine_UI_InputField_OnValidateInput(IntPtr L, UnityEngine.UI.InputField.OnValidateInput o)
    {
        // Pushes the delegate through ToLua's general push for delegates.
        ToLua.Push(L, o);
    }

    public UnityEngine.Events.UnityAction<float> UnityEngine_Events_UnityAction_float(LuaFunction func, LuaTable self, bool flag)
    {
        // The same pattern holds for every factory below: the wrapper class must be the one whose
        // type arguments match the delegate, here ActionEvent<float> for UnityAction<float>.
        return Bind<UnityEngine.Events.UnityAction<float>>(new UnityEngine_Events_UnityAction_float_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_UnityEngine_Events_UnityAction_float(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<float>), L, pos);
    }

    void Push_UnityEngine_Events_UnityAction_float(IntPtr L, UnityEngine.Events.UnityAction<float> o)
    {
        ToLua.Push(L, o);
    }

    public UnityEngine.Events.UnityAction<bool> UnityEngine_Events_UnityAction_bool(LuaFunction func, LuaTable self, bool flag)
    {
        return Bind<UnityEngine.Events.UnityAction<bool>>(new UnityEngine_Events_UnityAction_bool_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_UnityEngine_Events_UnityAction_bool(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<bool>), L, pos);
    }

    void Push_UnityEngine_Events_UnityAction_bool(IntPtr L, UnityEngine.Events.UnityAction<bool> o)
    {
        ToLua.Push(L, o);
    }

    public UnityEngine.Canvas.WillRenderCanvases UnityEngine_Canvas_WillRenderCanvases(LuaFunction func, LuaTable self, bool flag)
    {
        // WillRenderCanvases has no parameters, so the Lua function receives nothing, or only self
        // when flag is set.
        return Bind<UnityEngine.Canvas.WillRenderCanvases>(new UnityEngine_Canvas_WillRenderCanvases_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_UnityEngine_Canvas_WillRenderCanvases(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Canvas.WillRenderCanvases), L, pos);
    }

    void Push_UnityEngine_Canvas_WillRenderCanvases(IntPtr L, UnityEngine.Canvas.WillRenderCanvases o)
    {
        ToLua.Push(L, o);
    }

    public StateControl.SwitchForState StateControl_SwitchForState(LuaFunction func, LuaTable self, bool flag)
    {
        // SwitchForState passes its four arguments in order, with self put in front when flag is
        // set and a function exists.
        return Bind<StateControl.SwitchForState>(new StateControl_SwitchForState_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_StateControl_SwitchForState(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(StateControl.SwitchForState), L, pos);
    }

    void Push_StateControl_SwitchForState(IntPtr L, StateControl.SwitchForState o)
    {
        ToLua.Push(L, o);
    }

    public Spine.Unity.UpdateBonesDelegate Spine_Unity_UpdateBonesDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        return Bind<Spine.Unity.UpdateBonesDelegate>(new Spine_Unity_UpdateBonesDelegate_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_Spine_Unity_UpdateBonesDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.Unity.UpdateBonesDelegate), L, pos);
    }

    void Push_Spine_Unity_UpdateBonesDelegate(IntPtr L, Spine.Unity.UpdateBonesDelegate o)
    {
        ToLua.Push(L, o);
    }

    public Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        // The four Spine renderer factories differ only in the delegate type passed to Bind; their
        // wrappers all share the SkeletonRenderer parameter.
        return Bind<Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate>(new Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate), L, pos);
    }

    void Push_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate(IntPtr L, Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate o)
    {
        ToLua.Push(L, o);
    }

    public Spine.Unity.MeshGeneratorDelegate Spine_Unity_MeshGeneratorDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        return Bind<Spine.Unity.MeshGeneratorDelegate>(new Spine_Unity_MeshGeneratorDelegate_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_Spine_Unity_MeshGeneratorDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.Unity.MeshGeneratorDelegate), L, pos);
    }

    void Push_Spine_Unity_MeshGeneratorDelegate(IntPtr L, Spine.Unity.MeshGeneratorDelegate o)
    {
        ToLua.Push(L, o);
    }

    public Spine.Unity.SkeletonRenderer.InstructionDelegate Spine_Unity_SkeletonRenderer_InstructionDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        return Bind<Spine.Unity.SkeletonRenderer.InstructionDelegate>(new Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_Spine_Unity_SkeletonRenderer_InstructionDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonRenderer.InstructionDelegate), L, pos);
    }

    void Push_Spine_Unity_SkeletonRenderer_InstructionDelegate(IntPtr L, Spine.Unity.SkeletonRenderer.InstructionDelegate o)
    {
        ToLua.Push(L, o);
    }

    public Spine.AnimationState.TrackEntryDelegate Spine_AnimationState_TrackEntryDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        return Bind<Spine.AnimationState.TrackEntryDelegate>(new Spine_AnimationState_TrackEntryDelegate_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_Spine_AnimationState_TrackEntryDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.AnimationState.TrackEntryDelegate), L, pos);
    }

    void Push_Spine_AnimationState_TrackEntryDelegate(IntPtr L, Spine.AnimationState.TrackEntryDelegate o)
    {
        ToLua.Push(L, o);
    }

    public Spine.AnimationState.TrackEntryEventDelegate Spine_AnimationState_TrackEntryEventDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        // The event variant's Lua function receives the TrackEntry and then the Spine.Event, after
        // self when flag is set.
        return Bind<Spine.AnimationState.TrackEntryEventDelegate>(new Spine_AnimationState_TrackEntryEventDelegate_Event(func, flag ? self : null), func != null && flag);
    }

    bool Check_Spine_AnimationState_TrackEntryEventDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.AnimationState.TrackEntryEventDelegate), L, pos);
    }

    void Push_Spine_AnimationState_TrackEntryEventDelegate(IntPtr L, Spine.AnimationState.TrackEntryEventDelegate o)
    {
        ToLua.Push(L, o);
    }
}
