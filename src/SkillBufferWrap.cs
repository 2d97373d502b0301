/*
 * Exposes the SkillBuffer class to Lua scripts through the ToLua binding layer. Register declares
 * the class on a LuaState, mapping a constructor, instance methods, a __tostring metamethod and a
 * getter/setter pair for each field, and it must run before any Lua code uses SkillBuffer. Each
 * callback reads its arguments from the Lua stack, calls straight into SkillBuffer and returns how
 * many values it pushed back. For instance methods and fields the buffer itself sits at stack
 * index 1. Every callback catches C# exceptions and turns them into Lua errors through
 * toluaL_exception. The wrapper keeps no state of its own, and all of its callbacks are static.
 */
using System;
using LuaInterface;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;


public class SkillBufferWrap
{
	public SkillBufferWrap()
	{
	}

	/// <summary>
	/// Every RegFunction and RegVar call sits between BeginClass and EndClass, so each one attaches
	/// to the class currently open on the LuaState. The string on the left is the name Lua scripts
	/// see, so changing a string changes the script-facing API even if the C# member stays the
	/// same.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillBuffer), typeof(System.Object), null);
		L.RegFunction("AddHaloEffect", AddHaloEffect);
		L.RegFunction("RemoveHaloEffect", RemoveHaloEffect);
		L.RegFunction("HaleEffect", HaleEffect);
		L.RegFunction("SkillBufferInit", SkillBufferInit);
		L.RegFunction("CutDownBuffTime", CutDownBuffTime);
		L.RegFunction("RemoveBuff", RemoveBuff);
		L.RegFunction("ReleaseBuffEff", ReleaseBuffEff);
		L.RegFunction("Start", Start);
		L.RegFunction("ActiveEffect", ActiveEffect);
		L.RegFunction("Destory", Destory);
		// Lua builds instances with SkillBuffer.New(...), which is routed to _CreateSkillBuffer
		// and picks an overload by argument count.
		L.RegFunction("New", _CreateSkillBuffer);
		// Mapping __tostring lets tostring(buffer) in Lua produce text through ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a get_ and a set_ callback below, so Lua can both read buffer.field
		// and assign buffer.field = value.
		L.RegVar("player", get_player, set_player);
		L.RegVar("shooting", get_shooting, set_shooting);
		L.RegVar("targetId", get_targetId, set_targetId);
		L.RegVar("team", get_team, set_team);
		L.RegVar("id", get_id, set_id);
		L.RegVar("name", get_name, set_name);
		L.RegVar("effName", get_effName, set_effName);
		L.RegVar("bufferPrefabPath", get_bufferPrefabPath, set_bufferPrefabPath);
		L.RegVar("buffType", get_buffType, set_buffType);
		L.RegVar("buffRule", get_buffRule, set_buffRule);
		L.RegVar("AddEffectIds", get_AddEffectIds, set_AddEffectIds);
		L.RegVar("RemoveEffectIds", get_RemoveEffectIds, set_RemoveEffectIds);
		L.RegVar("buffTimes", get_buffTimes, set_buffTimes);
		L.RegVar("buffcount", get_buffcount, set_buffcount);
		L.RegVar("ActiveType", get_ActiveType, set_ActiveType);
		L.RegVar("effectIds", get_effectIds, set_effectIds);
		L.RegVar("effectActiveTime", get_effectActiveTime, set_effectActiveTime);
		L.RegVar("CurrentActiveTime", get_CurrentActiveTime, set_CurrentActiveTime);
		L.RegVar("effectInterfaces", get_effectInterfaces, set_effectInterfaces);
		L.RegVar("StartEffectInterfaces", get_StartEffectInterfaces, set_StartEffectInterfaces);
		L.RegVar("DestoryEffectInterfaces", get_DestoryEffectInterfaces, set_DestoryEffectInterfaces);
		L.RegVar("objs", get_objs, set_objs);
		L.RegVar("sId", get_sId, set_sId);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code, which
	/// ahead-of-time compiled platforms need for callbacks handed to native code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSkillBuffer(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed to New. The overload is chosen only
			// from this count, not from argument types, so New(a, b) with two arguments always
			// goes to the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillBuffer obj = new SkillBuffer();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				// With exactly one argument it must be a SkillBuffer. CheckObject raises an error
				// for anything else before a new buffer is built from it.
				SkillBuffer arg0 = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
				SkillBuffer obj = new SkillBuffer(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 5)
			{
				// Five arguments map in order to Player, Shooting and three strings, so
				// New(player, shooting, s1, s2, s3) reaches the five-parameter constructor. A
				// wrong type in any slot stops the call before construction.
				Player arg0 = (Player)ToLua.CheckObject<Player>(L, 1);
				Shooting arg1 = (Shooting)ToLua.CheckObject<Shooting>(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				string arg3 = ToLua.CheckString(L, 4);
				string arg4 = ToLua.CheckString(L, 5);
				SkillBuffer obj = new SkillBuffer(arg0, arg1, arg2, arg3, arg4);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Argument counts other than 0, 1 or 5 raise a Lua error that names
				// SkillBuffer.New.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillBuffer.New");
			}
		}
		catch (Exception e)
		{
			// Exceptions thrown by the SkillBuffer constructors are converted into Lua errors here
			// instead of leaving the callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddHaloEffect(IntPtr L)
	{
		try
		{
			// The count includes self, which a colon call passes automatically.
			// buff:AddHaloEffect(p, n) therefore fills three slots: the buffer, a PlayerBase and a
			// number.
			ToLua.CheckArgsCount(L, 3);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			PlayerBase arg0 = (PlayerBase)ToLua.CheckObject<PlayerBase>(L, 2);
			// luaL_checknumber returns a double, and the cast truncates toward zero. So
			// buff:AddHaloEffect(p, 2.7) passes 2, and -1.5 passes -1.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.AddHaloEffect(arg0, arg1);
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveHaloEffect(IntPtr L)
	{
		try
		{
			// Two slots are expected: self and a PlayerBase. A missing or extra argument fails
			// this check before any SkillBuffer code runs.
			ToLua.CheckArgsCount(L, 2);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			PlayerBase arg0 = (PlayerBase)ToLua.CheckObject<PlayerBase>(L, 2);
			obj.RemoveHaloEffect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HaleEffect(IntPtr L)
	{
		try
		{
			// This method and the others down through Destory take only self. Calling one with a
			// dot instead of a colon leaves the stack empty and fails the count check.
			ToLua.CheckArgsCount(L, 1);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			obj.HaleEffect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SkillBufferInit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			obj.SkillBufferInit();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CutDownBuffTime(IntPtr L)
	{
		try
		{
			// The PlayerBase in slot 2 is type-checked and then forwarded unchanged to
			// SkillBuffer.CutDownBuffTime.
			ToLua.CheckArgsCount(L, 2);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			PlayerBase arg0 = (PlayerBase)ToLua.CheckObject<PlayerBase>(L, 2);
			obj.CutDownBuffTime(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveBuff(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			// RemoveBuff and the following single-slot methods forward directly. Any exception
			// they throw reaches the catch and becomes a Lua error rather than a silent failure.
			obj.RemoveBuff();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReleaseBuffEff(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			obj.ReleaseBuffEff();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Start(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			obj.Start();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ActiveEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			obj.ActiveEffect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBuffer obj = (SkillBuffer)ToLua.CheckObject<SkillBuffer>(L, 1);
			obj.Destory();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getters find the buffer at index 1. ToObject does no type check, so a nil value fails at the
	/// field read and a foreign object fails at the cast. Both cases end in the catch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_player(IntPtr L)
	{
		// o is declared outside the try so the catch can pass the object, possibly null, to
		// toluaL_exception together with a message that names the field.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			PlayerBase ret = obj.player;
			ToLua.Push(L, ret);
			// Each getter returns 1 because it pushes exactly one value, so a Lua read of the
			// field always yields a single result.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shooting(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			Shooting ret = obj.shooting;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shooting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_targetId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int ret = obj.targetId;
			// int fields such as targetId, team, id and sId go out as Lua integers through
			// lua_pushinteger.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index targetId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_team(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int ret = obj.team;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index team on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int ret = obj.id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			string ret = obj.name;
			// String fields go out through lua_pushstring. name, effName and bufferPrefabPath all
			// follow this pattern.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_effName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			string ret = obj.effName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bufferPrefabPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			string ret = obj.bufferPrefabPath;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bufferPrefabPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_buffType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			BuffType ret = obj.buffType;
			// BuffType and BuffRule values are pushed as ToLua objects. The matching setters read
			// them back with a type check against that same type.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_buffRule(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			BuffRule ret = obj.buffRule;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffRule on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AddEffectIds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			List<int> ret = obj.AddEffectIds;
			// List fields are pushed with PushSealed. Their setters below replace the whole list
			// reference instead of editing its contents.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AddEffectIds on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RemoveEffectIds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			List<int> ret = obj.RemoveEffectIds;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RemoveEffectIds on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_buffTimes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int ret = obj.buffTimes;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffTimes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_buffcount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int ret = obj.buffcount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffcount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ActiveType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// ActiveType is stored as an int and pushed as an integer like the other counters, for
			// example buffTimes and buffcount.
			int ret = obj.ActiveType;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ActiveType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_effectIds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			List<int> ret = obj.effectIds;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectIds on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_effectActiveTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int ret = obj.effectActiveTime;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectActiveTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CurrentActiveTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			float ret = obj.CurrentActiveTime;
			// CurrentActiveTime is a float and is pushed as a Lua number, unlike effectActiveTime,
			// which is an int pushed as an integer.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CurrentActiveTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_effectInterfaces(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// effectInterfaces, StartEffectInterfaces and DestoryEffectInterfaces are all
			// List<EffectInterface> and are exposed the same way.
			List<EffectInterface> ret = obj.effectInterfaces;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectInterfaces on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StartEffectInterfaces(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			List<EffectInterface> ret = obj.StartEffectInterfaces;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StartEffectInterfaces on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DestoryEffectInterfaces(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			List<EffectInterface> ret = obj.DestoryEffectInterfaces;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index DestoryEffectInterfaces on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_objs(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// objs holds Transforms and is pushed as a list object like the other List fields.
			List<Transform> ret = obj.objs;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index objs on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int ret = obj.sId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sId on a nil value");
		}
	}

	/// <summary>
	/// Setters receive the buffer at index 1 and the assigned value at index 2, as in buffer.player
	/// = p. They return 0 because an assignment yields no value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_player(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// CheckObject requires a PlayerBase at index 2 and raises an error otherwise. The
			// field is then left unchanged, because the assignment comes after the check.
			PlayerBase arg0 = (PlayerBase)ToLua.CheckObject<PlayerBase>(L, 2);
			obj.player = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shooting(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// Same pattern as set_player: the Shooting value is type-checked before it overwrites
			// the field.
			Shooting arg0 = (Shooting)ToLua.CheckObject<Shooting>(L, 2);
			obj.shooting = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shooting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_targetId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// The Lua number is truncated to int, so buffer.targetId = 3.9 stores 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.targetId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index targetId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_team(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.team = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index team on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// CheckString reads index 2 as the new name. If the check raises an error, the old
			// name stays in place.
			string arg0 = ToLua.CheckString(L, 2);
			obj.name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_effName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.effName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bufferPrefabPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.bufferPrefabPath = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bufferPrefabPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_buffType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// The non-generic CheckObject is given typeof(BuffType) to test index 2 against, and
			// the result is cast to BuffType.
			BuffType arg0 = (BuffType)ToLua.CheckObject(L, 2, typeof(BuffType));
			obj.buffType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_buffRule(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			BuffRule arg0 = (BuffRule)ToLua.CheckObject(L, 2, typeof(BuffRule));
			obj.buffRule = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffRule on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AddEffectIds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// Lua must pass a List<int> object here. The previous list is replaced, not merged
			// with the new one.
			List<int> arg0 = (List<int>)ToLua.CheckObject(L, 2, typeof(List<int>));
			obj.AddEffectIds = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AddEffectIds on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RemoveEffectIds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			List<int> arg0 = (List<int>)ToLua.CheckObject(L, 2, typeof(List<int>));
			obj.RemoveEffectIds = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RemoveEffectIds on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_buffTimes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// As with targetId, a fractional value assigned from Lua loses its fractional part, so
			// 5.5 stores 5.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.buffTimes = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffTimes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_buffcount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.buffcount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffcount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ActiveType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// ActiveType is written like the other int fields: a number at index 2 is required and
			// truncated.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ActiveType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ActiveType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_effectIds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			List<int> arg0 = (List<int>)ToLua.CheckObject(L, 2, typeof(List<int>));
			obj.effectIds = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectIds on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_effectActiveTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// effectActiveTime is an int, so 1.75 from Lua is stored as 1, whereas
			// CurrentActiveTime below keeps the fraction.
			obj.effectActiveTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectActiveTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CurrentActiveTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// The Lua number is narrowed from double to float, so a value like 0.1 is stored as
			// the nearest float, not exactly.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.CurrentActiveTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CurrentActiveTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_effectInterfaces(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// Each EffectInterface list setter swaps in the new list object as a whole. It
			// type-checks only that the value is a List<EffectInterface>, not its contents.
			List<EffectInterface> arg0 = (List<EffectInterface>)ToLua.CheckObject(L, 2, typeof(List<EffectInterface>));
			obj.effectInterfaces = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectInterfaces on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_StartEffectInterfaces(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			List<EffectInterface> arg0 = (List<EffectInterface>)ToLua.CheckObject(L, 2, typeof(List<EffectInterface>));
			obj.StartEffectInterfaces = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StartEffectInterfaces on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_DestoryEffectInterfaces(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			List<EffectInterface> arg0 = (List<EffectInterface>)ToLua.CheckObject(L, 2, typeof(List<EffectInterface>));
			obj.DestoryEffectInterfaces = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index DestoryEffectInterfaces on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_objs(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// objs is replaced by a List<Transform> from Lua, with the same whole-list replacement
			// as the other list setters.
			List<Transform> arg0 = (List<Transform>)ToLua.CheckObject(L, 2, typeof(List<Transform>));
			obj.objs = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index objs on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBuffer obj = (SkillBuffer)o;
			// sId follows the int setter pattern: a number at index 2 is required, truncated
			// toward zero and stored.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.sId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sId on a nil value");
		}
	}
}
