/// <summary>
/// Exposes LuaFramework.SoundManager to Lua scripts through ToLua. Register declares the class with
/// Manager as its base, binds each Lua-visible name to a static callback, and adds get/set pairs
/// for three float members. Each callback gets the raw Lua state and reads the receiver from stack
/// slot 1 and its arguments from the slots after it. Most callbacks then forward to the
/// SoundManager method of the same name, push any return value and return how many values they
/// pushed. Overloaded methods choose a branch by stack size, and Play also by argument types; every
/// exception is caught and handed to toluaL_exception.
/// </summary>
public class LuaFramework_SoundManagerWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call sits between BeginClass and EndClass so that it attaches
	/// to this class. The Lua names are exactly the strings given, including the lowercase
	/// playBattleSound and the PlayBacksound spelling, so scripts must use them as written. A name
	/// missing here cannot be called from Lua even if SoundManager defines the method.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Manager is named as the base type, so a Lua lookup of a member not registered here can
		// fall through to whatever is registered for Manager.
		L.BeginClass(typeof(LuaFramework.SoundManager), typeof(Manager), null);
		L.RegFunction("SetBGVolume", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.SetBGVolume));
		L.RegFunction("SetEffectVolume", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.SetEffectVolume));
		L.RegFunction("SetGuideVolume", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.SetGuideVolume));
		L.RegFunction("GetSoundPath", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.GetSoundPath));
		L.RegFunction("Add", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.Add));
		L.RegFunction("Load", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.Load));
		L.RegFunction("LoadAudioCallBack", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.LoadAudioCallBack));
		L.RegFunction("CheckSoundInMemory", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.CheckSoundInMemory));
		L.RegFunction("CanPlayBackSound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.CanPlayBackSound));
		L.RegFunction("PlayBacksound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.PlayBacksound));
		L.RegFunction("CanPlaySoundEffect", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.CanPlaySoundEffect));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.Play));
		L.RegFunction("PlayGuideSound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.PlayGuideSound));
		L.RegFunction("PlaySoundEffect", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.PlaySoundEffect));
		L.RegFunction("playBattleSound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.playBattleSound));
		L.RegFunction("PlayAudioSound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.PlayAudioSound));
		L.RegFunction("StopGuide", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.StopGuide));
		L.RegFunction("Stop", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.Stop));
		L.RegFunction("StopUI", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.StopUI));
		L.RegFunction("StopAllPlaying", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.StopAllPlaying));
		L.RegFunction("Pause", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.Pause));
		L.RegFunction("UnPause", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.UnPause));
		L.RegFunction("LoadSoundByGroup", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.LoadSoundByGroup));
		L.RegFunction("CheckFinish", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.CheckFinish));
		L.RegFunction("DisposeSoundByGroup", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.DisposeSoundByGroup));
		L.RegFunction("DisposeAll", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.DisposeAll));
		L.RegFunction("PlayUISound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.PlayUISound));
		L.RegFunction("StopUISound", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.StopUISound));
		// Binding __eq makes Lua == between two wrapped objects run op_Equality below, instead of
		// comparing userdata identity.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.op_Equality));
		// __tostring uses ToLua's shared formatter rather than a class-specific one.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter, so Lua reads and assigns sm.effectVolume,
		// sm.totalLoad and sm.curLoad with field syntax rather than method calls.
		L.RegVar("effectVolume", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.get_effectVolume), new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.set_effectVolume));
		L.RegVar("totalLoad", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.get_totalLoad), new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.set_totalLoad));
		L.RegVar("curLoad", new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.get_curLoad), new LuaInterface.LuaCSFunction(LuaFramework_SoundManagerWrap.set_curLoad));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a callback that native Lua code may invoke under
	/// AOT compilation; every callback below carries it. The int returned is the number of values
	/// left on the Lua stack for the caller, here 0 because SetBGVolume returns nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetBGVolume(System.IntPtr L)
	{
		int result;
		try
		{
			// Self counts as an argument. sm:SetBGVolume(0.5) gives 2 and passes, while
			// sm.SetBGVolume(0.5) gives 1 and fails the check before anything else is read.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// The Lua number arrives as a double and is narrowed to float, so 0.1 reaches
			// SetBGVolume as the nearest float, not exactly 0.1. No clamp to a range happens here,
			// so 2 or -1 pass through unchanged.
			float volume = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			soundManager.SetBGVolume(volume);
			result = 0;
		}
		catch (System.Exception e)
		{
			// Every callback ends with this same catch. It keeps C# exceptions from crossing back
			// into native Lua code and returns whatever toluaL_exception gives back as the
			// callback's result.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetEffectVolume(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// Same shape as SetBGVolume: the receiver plus one number narrowed to float, and
			// nothing returned to Lua.
			float vol = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			soundManager.SetEffectVolume(vol);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetGuideVolume(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// Guide volume is read the same way. A non-number in slot 2 makes luaL_checknumber
			// raise an error before SetGuideVolume is called.
			float vol = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			soundManager.SetGuideVolume(vol);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSoundPath(System.IntPtr L)
	{
		int result;
		try
		{
			// Three slots are required: the receiver, the sound name and a LoadSource value.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			string soundName = LuaInterface.ToLua.CheckString(L, 2);
			// This uses the non-generic check with an explicit Type, and the cast then turns the
			// returned object into LoadSource once the check has matched it against that type.
			LoadSource loadSource = (LoadSource)LuaInterface.ToLua.CheckObject(L, 3, typeof(LoadSource));
			string o = soundManager.GetSoundPath(soundName, loadSource);
			// The path is pushed only after GetSoundPath returns. If that call throws, nothing has
			// been pushed yet and the catch alone decides what Lua sees.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			// One value is returned: the path string.
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Add(System.IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop counts the arguments including self, and that count picks the overload.
			// sm:Add(info) gives 2, and sm:Add(info, fn, cache) gives 4.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				SoundInfoBase info = (SoundInfoBase)LuaInterface.ToLua.CheckObject<SoundInfoBase>(L, 2);
				// This overload takes info by ref, so SoundManager.Add can replace the instance.
				// Pushing info afterwards hands Lua whichever object the variable holds once the
				// call returns, which may differ from the one passed in.
				soundManager.Add(ref info);
				LuaInterface.ToLua.PushObject(L, info);
				result = 1;
			}
			else if (count == 4)
			{
				LuaFramework.SoundManager soundManager2 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				SoundInfoBase info2 = (SoundInfoBase)LuaInterface.ToLua.CheckObject<SoundInfoBase>(L, 2);
				// The Lua function in slot 3 is passed on as a LuaFunction object rather than
				// converted to a delegate, unlike the callback that Load receives.
				LuaInterface.LuaFunction cb = LuaInterface.ToLua.CheckLuaFunction(L, 3);
				AssetCache groupCache = (AssetCache)LuaInterface.ToLua.CheckObject(L, 4, typeof(AssetCache));
				soundManager2.Add(info2, cb, groupCache);
				// This overload returns nothing to Lua, unlike the two-argument form, which
				// returns the info object.
				result = 0;
			}
			else
			{
				// Counts of 1, 3, or 5 and above end here and raise a Lua error with this message.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.SoundManager.Add");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Load(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			SoundInfoBase soundInfo = (SoundInfoBase)LuaInterface.ToLua.CheckObject<SoundInfoBase>(L, 2);
			// CheckDelegate turns the Lua function in slot 3 into a System.Action that C# can
			// invoke later with no arguments. A non-function value raises an error here, before
			// Load is called.
			System.Action callBack = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 3);
			soundManager.Load(soundInfo, callBack);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadAudioCallBack(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// The bundle name must be a Lua string. LoadAudioCallBack is reachable from Lua as an
			// ordinary method, not only as an internal callback.
			string bundleName = LuaInterface.ToLua.CheckString(L, 2);
			soundManager.LoadAudioCallBack(bundleName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckSoundInMemory(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// Only the receiver is read, and nothing is returned to Lua.
			soundManager.CheckSoundInMemory();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CanPlayBackSound(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			bool o = soundManager.CanPlayBackSound();
			// The bool comes back as a Lua boolean, true or false, so Lua can branch on it
			// directly.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayBacksound(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			string soundName = LuaInterface.ToLua.CheckString(L, 2);
			// PlayBacksound gets only a name; no AudioSource, loop flag or speed can be given from
			// this entry point.
			soundManager.PlayBacksound(soundName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CanPlaySoundEffect(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// Same pattern as CanPlayBackSound: one boolean pushed and one value returned.
			bool o = soundManager.CanPlaySoundEffect();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Play(System.IntPtr L)
	{
		int result;
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// CheckTypes tests slots 2 and 3 without raising an error, so this branch and the next
			// can try both three-argument shapes in turn. A string with an AudioSource is tested
			// first and wins before the clip-and-position test is made.
			if (count == 3 && LuaInterface.TypeChecker.CheckTypes<string, UnityEngine.AudioSource>(L, 2))
			{
				LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				// ToString and ToObject do no checking of their own; they are enough here because
				// CheckTypes has already confirmed both types.
				string soundName = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.ToObject(L, 3);
				// The three-argument name form uses fixed defaults: no loop, speed 1 and group
				// 0.
				soundManager.Play(soundName, targetAudio, false, 1f, 0);
				result = 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.AudioClip, UnityEngine.Vector3>(L, 2))
			{
				// This branch is reached when slot 2 is an AudioClip and slot 3 a Vector3. A
				// three-argument call that matches neither shape skips the later count tests and
				// ends in the error branch.
				LuaFramework.SoundManager soundManager2 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				UnityEngine.AudioClip clip = (UnityEngine.AudioClip)LuaInterface.ToLua.ToObject(L, 2);
				// ToVector3 reads slot 3 as a Unity Vector3 value.
				UnityEngine.Vector3 position = LuaInterface.ToLua.ToVector3(L, 3);
				soundManager2.Play(clip, position);
				result = 0;
			}
			else if (count == 4)
			{
				// No type test chose this branch, so the Check helpers raise an error on a wrong
				// type. For example, sm:Play("hit", src, true) plays with loop true, speed 1 and
				// group 0.
				LuaFramework.SoundManager soundManager3 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				string soundName2 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.AudioSource));
				bool isLoop = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				soundManager3.Play(soundName2, targetAudio, isLoop, 1f, 0);
				result = 0;
			}
			else if (count == 5)
			{
				LuaFramework.SoundManager soundManager4 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				string soundName3 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.AudioSource));
				bool isLoop2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				// Speed is narrowed to float, and group stays at 0 in this five-argument form.
				float speed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				soundManager4.Play(soundName3, targetAudio, isLoop2, speed, 0);
				result = 0;
			}
			else if (count == 6)
			{
				// Six slots give every parameter explicitly: name, source, loop, speed and group.
				LuaFramework.SoundManager soundManager5 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				string soundName4 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.AudioSource));
				bool isLoop3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				float speed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				// The Lua number is truncated toward zero, so 2.7 becomes group 2 and -1.5
				// becomes -1.
				int group = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				soundManager5.Play(soundName4, targetAudio, isLoop3, speed, group);
				result = 0;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.SoundManager.Play");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayGuideSound(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			string soundName = LuaInterface.ToLua.CheckString(L, 2);
			soundManager.PlayGuideSound(soundName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlaySoundEffect(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			string soundName = LuaInterface.ToLua.CheckString(L, 2);
			soundManager.PlaySoundEffect(soundName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int playBattleSound(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			string effName = LuaInterface.ToLua.CheckString(L, 2);
			soundManager.playBattleSound(effName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayAudioSound(System.IntPtr L)
	{
		int result;
		try
		{
			// Unlike Play, the three-argument call has only one shape, so no type test comes
			// before the checks. A clip-and-position call therefore raises an error instead of
			// being accepted.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				string soundName = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.AudioSource));
				// Same defaults as Play's short form: no loop, speed 1, group 0.
				soundManager.PlayAudioSound(soundName, targetAudio, false, 1f, 0);
				result = 0;
			}
			else if (count == 4)
			{
				// sm:PlayAudioSound("bgm", src, true) gets loop true with speed 1 and group 0.
				LuaFramework.SoundManager soundManager2 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				string soundName2 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.AudioSource));
				bool isLoop = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				soundManager2.PlayAudioSound(soundName2, targetAudio, isLoop, 1f, 0);
				result = 0;
			}
			else if (count == 5)
			{
				LuaFramework.SoundManager soundManager3 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				string soundName3 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.AudioSource));
				bool isLoop2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				// Speed is narrowed from double to float, just as in Play.
				float speed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				soundManager3.PlayAudioSound(soundName3, targetAudio, isLoop2, speed, 0);
				result = 0;
			}
			else if (count == 6)
			{
				LuaFramework.SoundManager soundManager4 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				string soundName4 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.AudioSource));
				bool isLoop3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				float speed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				// The group is truncated from the Lua number in the same way as in Play's
				// six-argument form.
				int group = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				soundManager4.PlayAudioSound(soundName4, targetAudio, isLoop3, speed, group);
				result = 0;
			}
			else
			{
				// Counts outside 3 to 6 raise this error.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.SoundManager.PlayAudioSound");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopGuide(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// Only the receiver is read; StopGuide takes no sound name.
			soundManager.StopGuide();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Stop(System.IntPtr L)
	{
		int result;
		try
		{
			// A count of 1 means a bare sm:Stop(), and a count of 2 adds the AudioSource to stop.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				soundManager.Stop();
				result = 0;
			}
			else if (count == 2)
			{
				LuaFramework.SoundManager soundManager2 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				// A value in slot 2 that is not an AudioSource raises an error from CheckObject
				// rather than falling back to the bare Stop.
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
				soundManager2.Stop(targetAudio);
				result = 0;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.SoundManager.Stop");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopUI(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			soundManager.StopUI();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopAllPlaying(System.IntPtr L)
	{
		int result;
		try
		{
			// StopAllPlaying needs a SoundInfoBase in slot 2. Unlike Stop, it has no receiver-only
			// form.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			SoundInfoBase info = (SoundInfoBase)LuaInterface.ToLua.CheckObject<SoundInfoBase>(L, 2);
			soundManager.StopAllPlaying(info);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Pause(System.IntPtr L)
	{
		int result;
		try
		{
			// The dispatch matches Stop: one slot pauses through the parameterless overload, and
			// two slots target a single AudioSource.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				soundManager.Pause();
				result = 0;
			}
			else if (count == 2)
			{
				LuaFramework.SoundManager soundManager2 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
				soundManager2.Pause(targetAudio);
				result = 0;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.SoundManager.Pause");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int UnPause(System.IntPtr L)
	{
		int result;
		try
		{
			// Counts other than 1 and 2 raise the error below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				// The resume overloads mirror Pause exactly, so a source paused by Pause(targetAudio)
				// can be resumed by UnPause(targetAudio).
				LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				soundManager.UnPause();
				result = 0;
			}
			else if (count == 2)
			{
				LuaFramework.SoundManager soundManager2 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				UnityEngine.AudioSource targetAudio = (UnityEngine.AudioSource)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
				soundManager2.UnPause(targetAudio);
				result = 0;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.SoundManager.UnPause");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadSoundByGroup(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// The group number is truncated to int, so 3.0 from Lua arrives as 3 and 3.9 also
			// arrives as 3.
			int group = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			soundManager.LoadSoundByGroup(group);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckFinish(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// Only the receiver is read, and nothing is returned to Lua.
			soundManager.CheckFinish();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DisposeSoundByGroup(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// A group such as 2.9 reaches DisposeSoundByGroup as 2, matching how LoadSoundByGroup
			// reads its group.
			int group = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			soundManager.DisposeSoundByGroup(group);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DisposeAll(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// DisposeAll takes only the receiver and has no group argument.
			soundManager.DisposeAll();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayUISound(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
			// PlayUISound gets only a name; no AudioSource is given from Lua for this call.
			string soundName = LuaInterface.ToLua.CheckString(L, 2);
			soundManager.PlayUISound(soundName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopUISound(System.IntPtr L)
	{
		int result;
		try
		{
			// A count of 1 uses the fixed value below, and a count of 2 reads the int from Lua.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				// With no UseAndroidSDK given, 1 is passed, the default of
				// SoundManager.StopUISound.
				soundManager.StopUISound(1);
				result = 0;
			}
			else if (count == 2)
			{
				LuaFramework.SoundManager soundManager2 = (LuaFramework.SoundManager)LuaInterface.ToLua.CheckObject<LuaFramework.SoundManager>(L, 1);
				// Fractional values truncate toward zero, as in Play.
				int useAndroidSDK = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				soundManager2.StopUISound(useAndroidSDK);
				result = 0;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.SoundManager.StopUISound");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does not check types, so any wrapped value or nil comes through. A value
			// that is not a UnityEngine.Object makes the cast throw, and the catch handles it.
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Both operands are typed as UnityEngine.Object, so Unity's overloaded == is used. A
			// destroyed manager compares equal to nil, and two distinct live managers compare
			// unequal.
			bool o = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean is returned as the result of the Lua == expression.
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_effectVolume(System.IntPtr L)
	{
		// obj is declared outside the try so the catch can pass whatever was read from slot 1,
		// which is null when the receiver was nil, together with a message naming the field.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// This is a plain cast, not a checked read. A nil receiver yields null and the next
			// line throws NullReferenceException, while a wrong type throws InvalidCastException
			// here; both reach the catch.
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)obj;
			float effectVolume = soundManager.effectVolume;
			// lua_pushnumber widens the float to a Lua number, so a stored 0.1f reads back in Lua
			// as about 0.100000001.
			LuaInterface.LuaDLL.lua_pushnumber(L, effectVolume);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index effectVolume on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_totalLoad(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)obj;
			// totalLoad is a float and is read and pushed the same way as effectVolume.
			float totalLoad = soundManager.totalLoad;
			LuaInterface.LuaDLL.lua_pushnumber(L, totalLoad);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index totalLoad on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_curLoad(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)obj;
			// curLoad follows the same read path, so Lua sees its current float value widened to a
			// number.
			float curLoad = soundManager.curLoad;
			LuaInterface.LuaDLL.lua_pushnumber(L, curLoad);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index curLoad on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_effectVolume(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)obj;
			// The value comes from slot 2, because a Lua assignment sm.effectVolume = v passes the
			// receiver and then the value. A non-number raises an error before the member changes.
			float effectVolume = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			soundManager.effectVolume = effectVolume;
			// Setters push nothing, so they return 0.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index effectVolume on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_totalLoad(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)obj;
			// The value is narrowed to float, so a Lua value of 16777217 is stored as 16777216,
			// the nearest float.
			float totalLoad = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			soundManager.totalLoad = totalLoad;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index totalLoad on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_curLoad(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.SoundManager soundManager = (LuaFramework.SoundManager)obj;
			float curLoad = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// This wrapper assigns the value with no check, and nothing here ties curLoad to
			// totalLoad or keeps it at zero or above.
			soundManager.curLoad = curLoad;
			result = 0;
		}
		catch (System.Exception e)
		{
			// The message matches the getter's, so a nil receiver reports the same text whether
			// Lua reads or assigns curLoad.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index curLoad on a nil value");
		}
		return result;
	}
}
