/*
 * Publishes the SkillType enum to Lua in the same way. Four members are read-only getters,
 * IntToEnum converts a number into the enum, and the CheckType and Push hooks are registered for
 * the type.
 */
using System;
using LuaInterface;

public class SkillTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(SkillType));
		L.RegVar("CoolDownSkill", get_CoolDownSkill, null);
		L.RegVar("NormalSkill", get_NormalSkill, null);
		L.RegVar("RangeSkill", get_RangeSkill, null);
		L.RegVar("ConditionSkill", get_ConditionSkill, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// After these assignments, generic checking and pushing of SkillType go through the two
		// static functions below.
		TypeTraits<SkillType>.Check = CheckType;
		StackTraits<SkillType>.Push = Push;
	}

	static void Push(IntPtr L, SkillType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(SkillType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CoolDownSkill(IntPtr L)
	{
		ToLua.Push(L, SkillType.CoolDownSkill);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NormalSkill(IntPtr L)
	{
		ToLua.Push(L, SkillType.NormalSkill);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RangeSkill(IntPtr L)
	{
		ToLua.Push(L, SkillType.RangeSkill);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ConditionSkill(IntPtr L)
	{
		ToLua.Push(L, SkillType.ConditionSkill);
		return 1;
	}

	/// <summary>
	/// A non-number argument reads as 0 in Lua, and a fraction is cut toward zero, so 3.9 gives 3.
	/// Any int casts, whether or not a member has that value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
	    int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
	    SkillType o = (SkillType)arg0;
	    ToLua.Push(L, o);
	    return 1;
	}
}
