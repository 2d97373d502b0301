/*
 * Animates a float through a LuaFunction setter with DOTween, keeping at most one tween per
 * component. Starting a new tween kills the previous one. Kill, Killcomplete and OnDestroy kill
 * the current tween and clear the field, so later calls do nothing.
 */
using LuaInterface;
using UnityEngine;
using DG.Tweening;

public class UITween : MonoBehaviour
{
    Tweener tween;

    void Awake()
    {
     
    }

    //播放动作
    public Tweener To(LuaFunction setter, float startValue, float endValue, float duration)
    {
        if (setter == null)
        {
            return null;
        }
        else
        {
            if (tween != null)
            {
                tween.Kill();
                tween = null;
            }

            // Each interpolated value from startValue to endValue is passed to setter.Call.
            tween = DG.Tweening.DOTween.To((x) => { setter.Call(x); }, startValue, endValue, duration);
            return tween;
        }
    }
    //停止动作
    public void Kill()
    {
        if (tween != null)
        {
            tween.Kill();
            tween = null;
        }
    }
    //停止动作
    public void Killcomplete(bool complete)
    {
        if (tween != null)
        {
            // Passing true completes the tween, applying its end value, before it is killed.
            tween.Kill(complete);
            tween = null;
        }
    }
    //销毁的时候停止动作
    void OnDestroy()
    {
        if (tween != null)
        {
            tween.Kill();
            tween = null;
        }
    }
}
