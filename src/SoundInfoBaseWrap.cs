/*
 * Binds SoundInfoBase to Lua as a class derived from System.Object. Register exposes a New
 * constructor, string conversion, and nine fields, each with a getter and a setter. Every accessor
 * takes the instance from stack slot 1, and setters take the new value from slot 2. Getters push
 * one value and return 1, while setters return 0. Any exception is caught and passed to
 * toluaL_exception with an "attempt to index" message naming the field, including the null
 * dereference that occurs when slot 1 holds nil.
 */
using System;
using LuaInterface;

public class SoundInfoBaseWrap
{
	public static void Register(LuaState L)
	{
		// Registration must sit between BeginClass and EndClass. Every RegVar below pairs a getter
		// with a setter, so all nine fields are writable from Lua.
		L.BeginClass(typeof(SoundInfoBase), typeof(System.Object));
		L.RegFunction("New", _CreateSoundInfoBase);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("grounp", get_grounp, set_grounp);
		L.RegVar("soundName", get_soundName, set_soundName);
		L.RegVar("clip", get_clip, set_clip);
		L.RegVar("androidIndex", get_androidIndex, set_androidIndex);
		L.RegVar("UseAndroidSDK", get_UseAndroidSDK, set_UseAndroidSDK);
		L.RegVar("currPlay", get_currPlay, set_currPlay);
		L.RegVar("FinishCallBack", get_FinishCallBack, set_FinishCallBack);
		L.RegVar("FinishLuaCallBack", get_FinishLuaCallBack, set_FinishLuaCallBack);
		L.RegVar("isInit", get_isInit, set_isInit);
		L.EndClass();
	}

	/// <summary>
	/// Picks the constructor overload by Lua argument count: New(name, n) or New(name, n, m), with
	/// the numbers truncated to int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSoundInfoBase(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				// With two arguments the third constructor parameter is fixed at 2, so New("x", 5)
				// is equivalent to New("x", 5, 2).
				SoundInfoBase obj = new SoundInfoBase(arg0, arg1, 2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 3)
			{
				string arg0 = ToLua.CheckString(L, 1);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				SoundInfoBase obj = new SoundInfoBase(arg0, arg1, arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any other argument count, zero included, raises a Lua error and builds no
				// object.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SoundInfoBase.New");
			}
		}
		catch(Exception e)
		{
			// Turns an exception thrown while reading arguments or constructing into a Lua error
			// so it does not cross the native callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_grounp(IntPtr L)
	{
		// Declared outside the try so the catch can hand the instance to toluaL_exception; it is
		// still null if ToObject itself failed.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 held nil the cast yields null, and the field read below throws. The catch
			// reports that with the nil-index message.
			SoundInfoBase obj = (SoundInfoBase)o;
			int ret = obj.grounp;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index grounp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_soundName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			string ret = obj.soundName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index soundName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			UnityEngine.AudioClip ret = obj.clip;
			// The clip is pushed through PushSealed rather than the generic Push.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clip on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_androidIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			int ret = obj.androidIndex;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index androidIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UseAndroidSDK(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			int ret = obj.UseAndroidSDK;
			// UseAndroidSDK is an int, not a bool, so Lua receives a number here.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UseAndroidSDK on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currPlay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			System.Collections.Generic.List<int> ret = obj.currPlay;
			// The currPlay list is pushed through PushSealed, as clip is.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index currPlay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FinishCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			System.Action ret = obj.FinishCallBack;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FinishCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FinishLuaCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			LuaFunction ret = obj.FinishLuaCallBack;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FinishLuaCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isInit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			SoundInfoBase.SoundState ret = obj.isInit;
			// isInit holds a SoundInfoBase.SoundState value, which goes out through the generic
			// Push overload.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isInit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_grounp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			// luaL_checknumber raises a Lua error for a non-number argument. A fractional value
			// such as 3.9 is truncated to 3 before it is stored.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.grounp = arg0;
			// A setter leaves no results on the Lua stack, hence 0.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index grounp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_soundName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.soundName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index soundName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			// CheckObject tests slot 2 against AudioClip before the cast, so a value of another
			// type is rejected there rather than at the assignment.
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioClip));
			obj.clip = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clip on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_androidIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.androidIndex = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index androidIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UseAndroidSDK(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.UseAndroidSDK = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UseAndroidSDK on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currPlay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			// Slot 2 is accepted only if CheckObject finds a List<int> there. Only then is it cast
			// and assigned to currPlay.
			System.Collections.Generic.List<int> arg0 = (System.Collections.Generic.List<int>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			obj.currPlay = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index currPlay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FinishCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			// CheckDelegate turns the Lua value in slot 2 into a System.Action for the C# field.
			System.Action arg0 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 2);
			obj.FinishCallBack = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FinishCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FinishLuaCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			// Unlike FinishCallBack, this field keeps a LuaFunction handle instead of a delegate.
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.FinishLuaCallBack = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FinishLuaCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isInit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SoundInfoBase obj = (SoundInfoBase)o;
			// The SoundState value is checked against its enum type by CheckObject, then unboxed
			// by the cast before assignment.
			SoundInfoBase.SoundState arg0 = (SoundInfoBase.SoundState)ToLua.CheckObject(L, 2, typeof(SoundInfoBase.SoundState));
			obj.isInit = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isInit on a nil value");
		}
	}
}
