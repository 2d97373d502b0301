/*
 * Shakes the main camera for a duration in seconds when started. DOKill with completion set to
 * true ends any running camera tween first, so shakes do not stack. dir 1 shakes vertically and
 * any other value shakes horizontally, both with strength 0.8.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 摄像机抖动
/// </summary>
public class CameraShake : EffectInterface
{
    float during;
    int dir;//角度
    
    //strength	振动的强度，poses.y 为抖动幅度.

    public CameraShake(string param1, string param2)
    {
        during = float.Parse(param1, System.Globalization.CultureInfo.InvariantCulture);
        dir = int.Parse(param2);
    }

    public void Start()
    {
        ShortcutExtensions.DOKill(Camera.main.transform, true);
        if (dir == 1)
        {
            ShortcutExtensions.DOShakePosition(Camera.main.transform, during, new Vector3(0, 0.8f, 0));
        }
        else
        {
            ShortcutExtensions.DOShakePosition(Camera.main.transform, during, new Vector3(0.8f, 0f, 0));
        }
    }

    public void Update()
    {
    }

    public void Destory()
    {
    }
}
