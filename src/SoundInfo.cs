/*
 * Holds one registered sound: its lower-cased name, its group, its loaded clip, its load state and
 * its pending finish callbacks, all read and changed by SoundManager. ThreadEvent and NotiData are
 * plain carriers of an event name with parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class SoundInfoBase
{
	public int grounp;
	public string soundName;

	public AudioClip clip;
	public int UseAndroidSDK;

	public int androidIndex = -1;

	public List<int> currPlay;

	public System.Action FinishCallBack;

    public LuaFunction FinishLuaCallBack;
	
	public enum SoundState{
		NotLoad,
		Loading,
		Ready
	}

	public SoundState isInit;

	/// <summary>
	/// Names containing "-long" force loadtype 2, so UseAndroidSDK is never 1 for them; isInit
	/// starts as NotLoad.
	/// </summary>
	public SoundInfoBase(string _soundName, int _group, int loadtype = 2)
	{
		if (_soundName.Contains ("-long")) {
			loadtype = 2;
		}
		UseAndroidSDK = loadtype;

		grounp = _group;
		
		soundName = _soundName.ToLower();

		currPlay = new List<int> ();
	}
}

public class ThreadEvent
{
    public string Key;
    public List<object> evParams = new List<object>();
}

public class NotiData
{
    public string evName;
    public object evParam;
    public NotiData(string name, object param)
    {
        evName = name;
        evParam = param;
    }
    
}
