/*
 * Keeps a unit's states in a dictionary keyed by each state's own GetInstanceID and tracks which
 * one is current. SwitchState guards every transition: state 2 is never left, state 7 is held
 * until its HingeSkill finishes, an unfinished state 6 refuses only ids 1 and 3, and re-entering
 * the current id is refused. A transition calls OnExit on the old state, then the optional
 * callback, then OnEnter on the new one. OnUpdate forwards each frame to the current state.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateControl
{
    private Dictionary<int, IBase> mDicStates;


    private IBase currentState; //当前状态

    public delegate void SwitchForState(IBase from, IBase to, System.Object param1, System.Object param2);
    public SwitchForState SwitchForStateCallBack;

	public  StateControl()
	{
		mDicStates = new Dictionary<int, IBase>();

		currentState = null;
	}

    //当前状态的对象实例
    public int CurrentStateID
    {
        get
        {
            // Returns 0 when no state is current.
            return null == currentState ? 0 : currentState.GetInstanceID();
        }
    }

    public IBase CurrentState
    {
        get { return currentState; }
    }

    //注册
    public bool RegisterState(IBase mbase)
    {
        // Rejects null and any id already registered, so an old instance must be removed or
        // cleared before it can be replaced.
        if (null == mbase || mDicStates.ContainsKey(mbase.GetInstanceID()))
        {
            return false;
        }
        mDicStates.Add(mbase.GetInstanceID(), mbase);

        return true;
    }

    //反注册
    public bool UnRegisterState(int mid)
    {
        // The current state cannot be unregistered; removing an unknown id still returns true.
        if (null != currentState && currentState.GetInstanceID() == mid)
        {
            return false;
        }
        if (mDicStates.ContainsKey(mid))
        {
            mDicStates.Remove(mid);
        }
        return true;
    }

    public IBase GetState(int mid)
    {
        IBase mbase = null;
        mDicStates.TryGetValue(mid, out mbase);
        return mbase;
    }



    /// <summary>
    /// 状态切换
    /// </summary>
    public bool SwitchState(int mid, System.Object params1 = null, System.Object params2 = null)
    {
        if (null != currentState && currentState.GetInstanceID() == 2)
        {
            return false;
        }
        if (null != currentState && currentState.GetInstanceID() == 7)
        {
            HingeSkill h = currentState as HingeSkill;
            if (!h.finish)
            {
                return false;
            }
        }
        if (null != currentState && currentState.GetInstanceID() == 6)
        {
            TriggerSkill h = currentState as TriggerSkill;
            if (!h.finish)
            {
                if (mid == 1 || mid == 3)
                {
                    return false;
                }
            }
        }
        if (null != currentState && currentState.GetInstanceID() == mid)
        {
            return false;
        }
        IBase to = null;
        // Unregistered ids are refused and leave the current state unchanged.
        mDicStates.TryGetValue(mid, out to);
        if (null == to)
        {
            return false;
        }

        if (null != currentState)
        {
            currentState.OnExit(to, params1, params2);
        }

        IBase oldState = currentState;
        currentState = to;

        if (SwitchForStateCallBack != null)
        {
            SwitchForStateCallBack(oldState, to, params1, params2);
        }
        currentState.OnEnter(params1);
        return true;
    }


    public void OnUpdate()
    {
        if (null != currentState)
        {
            currentState.OnUpdate();
        }
    }


    public void Clear()
    {
        // Drops the current state without calling its OnExit.
        currentState = null;
        mDicStates.Clear();
    }

    public void StopState()
    {

    }
}
