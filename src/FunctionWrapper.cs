/*
 * Wraps either a C# callback or a Lua function, plus an optional delay counted from when the
 * wrapper was created, so the load managers can invoke any caller's completion handler through one
 * Call. Call runs the callback at once, or, if part of the delay remains, starts a coroutine on
 * ResourceManager.mono that waits out the rest.
 */
using System.Collections;
using LuaInterface;
using System;
using LuaFramework;
using UnityEngine;

public class FunctionWrapper
{
    private Action<object> m_Func = null;
    private LuaFunction m_LuaFunc = null;
    private float m_StartTime;
    private float m_Delay;

    public FunctionWrapper(Action<object> func, float delay = 0)
    {
        m_Func = func;
        m_LuaFunc = null;
        m_StartTime = Time.realtimeSinceStartup;
        m_Delay = delay;
    }

    public FunctionWrapper(LuaFunction luaFunc, float delay = 0)
    {
        m_Func = null;
        m_LuaFunc = luaFunc;
        m_StartTime = Time.realtimeSinceStartup;
        m_Delay = delay;
    }

    public static FunctionWrapper Create(Action<object> func, float delay = 0)
    {
        if (func == null)
            return null;

        return new FunctionWrapper(func, delay);
    }

    public static FunctionWrapper CreateT<T>(Action<T> func, float delay = 0)
    {
        if (func == null)
            return null;

        // The adapter lambda casts the argument to T. Because the wrapper holds this new lambda,
        // Equals against the original Action<T> does not match it.
        return new FunctionWrapper((object arg) => func((T)arg), delay);
    }

    public static FunctionWrapper Create(LuaFunction luaFunc, float delay = 0)
    {
        if (luaFunc == null)
            return null;

        return new FunctionWrapper(luaFunc, delay);
    }

    public MonoBehaviour mono
    {
        get
        {
            return ResourceManager.mono;
        }
    }

    public float callTime
    {
        get
        {
            return m_StartTime - m_Delay;
        }
    }

    public override bool Equals(object obj)
    {
        FunctionWrapper wrapper = obj as FunctionWrapper;
        if (wrapper == this)
            return true;

        Action<object> func = obj as Action<object>;
        // Lets a wrapper match the raw delegate or LuaFunction it holds, provided that is its only
        // callback.
        if (func == m_Func && m_LuaFunc == null)
            return true;

        LuaFunction luaFunc = obj as LuaFunction;
        if (luaFunc == m_LuaFunc && m_Func == null)
            return true;

        return false;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public void Clear()
    {
        // After Clear, Call returns without invoking anything.
        m_Func = null;
        m_LuaFunc = null;
    }

    public void Call(object arg)
    {
        if (m_Func == null && m_LuaFunc == null)
        {
            return;
        }

        if (mono != null && m_Delay > 0) //延迟一段时间再调用
        {
            // Example: for a wrapper created at 10.0 s with a 2 s delay, a call at 11.5 s waits
            // 0.5 s more and a call at 12.5 s runs immediately. Without mono the delay is ignored.
            float delay = m_Delay - (Time.realtimeSinceStartup - m_StartTime);
            if (delay > 0) //协程处理
            {
                mono.StartCoroutine(CallDelay(arg, delay));
            }
            else //延迟时间已过, 立即调用
            {
                CallImmediate(arg);
            }
        }
        else //不延迟
        {
            CallImmediate(arg);
        }
    }

    public void CallImmediate(object arg)
    {
        if (m_Func != null)
        {
            m_Func(arg);
        }

        if (m_LuaFunc != null) //调用lua函数
        {
            LuaFunction luaFunc = m_LuaFunc;
            // The Begin, Push, PCall, End sequence runs the Lua function in protected mode with
            // arg as its single parameter.
            luaFunc.BeginPCall();
            luaFunc.Push(arg);
            luaFunc.PCall();
            luaFunc.EndPCall();
        }
    }

    public IEnumerator CallDelay(object arg, float delay)
    {
        yield return new WaitForSeconds(delay);
        CallImmediate(arg);
    }
}
