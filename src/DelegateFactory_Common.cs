/*
 * Declares a set of static delegate-typed fields on the partial DelegateFactory class, one per
 * callback signature, spanning System, UnityEngine, DOTween, Spine and Framework types, plus a
 * public Init entry point. None of the fields has an initializer, so each starts null until
 * something assigns it. Init itself only calls Register.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Framework;
using Framework.Net;
using Spine.Unity;
using Spine;
using static StateControl;
#pragma warning disable 1591

public partial class DelegateFactory {
    static Action action;
    static UnityAction unityAction;

    static Predicate<int> predicateInt;

    static Action<int> actionInt;

    static Comparison<int> comparisonInt;

    static Func<int, int> funcIntInt;

    static TweenCallback tweenCallback;

    /// <summary>
    /// Getters and setters come in same-typed pairs, matching the getter/setter pair that DOTween's
    /// generic tween API uses to read and write a value.
    /// </summary>
    static DOGetter<float> floatGetter;
    static DOSetter<float> floatSetter;
    static DOGetter<double> doubleGetter;
    static DOSetter<double> doubleSetter;
    static DOGetter<int> intGetter;
    static DOSetter<int> intSetter;
    static DOGetter<uint> uintGetter;
    static DOSetter<uint> uintSetter;
    static DOGetter<long> longGetter;
    static DOSetter<long> longSetter;
    static DOGetter<ulong> ulongGetter;
    static DOSetter<ulong> ulongSetter;
    static DOGetter<string> stringGetter;
    static DOSetter<string> stringSetter;
    static DOGetter<Vector2> vector2Getter;
    static DOSetter<Vector2> vector2Setter;
    static DOGetter<Vector3> vector3Getter;
    static DOSetter<Vector3> vector3Setter;
    static DOGetter<Vector4> vector4Getter;
    static DOSetter<Vector4> vector4Setter;
    static DOGetter<Quaternion> quaternionGetter;
    static DOSetter<Quaternion> quaternionSetter;
    static DOGetter<Color> colorGetter;
    static DOSetter<Color> colorSetter;
    static DOGetter<Rect> rectGetter;
    static DOSetter<Rect> rectSetter;
    static DOGetter<RectOffset> rectOffsetGetter;
    static DOSetter<RectOffset> rectOffsetSetter;

    /// <summary>
    /// These are delegate types nested inside Unity engine classes (Camera, Application,
    /// AudioClip), so they are named through their owning class.
    /// </summary>
    static Camera.CameraCallback cameraCallback;
    static Application.AdvertisingIdentifierCallback advertisingIdentifierCallback;
    static Application.LowMemoryCallback lowMemoryCallback;
    static Application.LogCallback logCallback;
    static Func<bool> funcBool;
    static AudioClip.PCMReaderCallback pcmReaderCallback;
    static AudioClip.PCMSetPositionCallback pcmSetPositionCallback;

    static Action<AsyncOperation> actionAsyncOperation;
    static Framework.Callback callback;
    static Framework.Callback<NetStatus> callbackNetStatus;
    static AsyncCallback asyncCallback;
    static Action<ActiveEventType> actionActiveEventType;
    static UnityAction<Vector2> unityActionVector2;
    static Action<GameObject> actionGameObject;
    static Action<GameObject, int> actionGameObjectInt;
    /// <summary>
    /// The type is written as UnityEngine.Object because both System and UnityEngine are imported,
    /// which would make a bare Object ambiguous; the object keyword below is the System type
    /// instead.
    /// </summary>
    static Action<UnityEngine.Object> actionObject;
    static Action<AssetBundle> actionAssetBundle;
    static Action<object> actionSystemObject;
    static Action<UnityEngine.Object[]> actionObjectArray;

    /// <summary>
    /// Init does no work of its own beyond calling Register, so any setup order it needs is decided
    /// there.
    /// </summary>
    public static void Init()
    {
        
        Register();
    }    
    static RectTransform.ReapplyDrivenProperties reapplyDrivenProperties;
    static InputField.OnValidateInput onValidateInput;
    static UnityAction<bool> unityActionBool;
    static Canvas.WillRenderCanvases willRenderCanvases;

    static SwitchForState switchForState;
    static UnityAction<float> unityActionFloat;

    static UpdateBonesDelegate updateBonesDelegate;
    static SkeletonRenderer.SkeletonRendererDelegate skeletonRendererDelegate;
    static MeshGeneratorDelegate meshGeneratorDelegate;
    static SkeletonRenderer.InstructionDelegate instructionDelegate;
    /// <summary>
    /// The AnimationState type is qualified with Spine because UnityEngine, also imported, has its
    /// own AnimationState class.
    /// </summary>
    static Spine.AnimationState.TrackEntryDelegate trackEntryDelegate;
    static Spine.AnimationState.TrackEntryEventDelegate trackEntryEventDelegate;
}
