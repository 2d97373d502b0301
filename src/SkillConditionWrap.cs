/*
 * Exposes the SkillCondition enum to Lua as a read-only table. Register opens an enum table, binds
 * one getter per member plus an IntToEnum converter, and closes the table. It then installs
 * CheckType and Push as the generic type-check and push hooks for SkillCondition. Each getter
 * pushes its constant and reports one result.
 */
using System;
using LuaInterface;


public class SkillConditionWrap
{
    public static void Register(LuaState L)
    {
		// The RegVar and RegFunction calls register into the table opened here, so they must stay
		// between BeginEnum and EndEnum.
		L.BeginEnum(typeof(SkillCondition));
		// A null setter leaves the member with no write path from Lua.
		L.RegVar("Neareast", get_Neareast, null);
		L.RegVar("HpLeast", get_HpLeast, null);
		L.RegVar("NeareastCount", get_NeareastCount, null);
		L.RegVar("Unlimited", get_Unlimited, null);
		L.RegVar("RandomOne", get_RandomOne, null);
		L.RegVar("OutSelf", get_OutSelf, null);
		L.RegVar("ById", get_ById, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<SkillCondition>.Check = CheckType;
		StackTraits<SkillCondition>.Push = Push;
	}
	
	static void Push(IntPtr L, SkillCondition arg)
	{
		ToLua.Push(L, arg);
	}
	
	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(SkillCondition), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Neareast(IntPtr L)
	{
		ToLua.Push(L, SkillCondition.Neareast);
        // Returns the count of values pushed onto the Lua stack.
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HpLeast(IntPtr L)
	{
		ToLua.Push(L, SkillCondition.HpLeast);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NeareastCount(IntPtr L)
	{
		ToLua.Push(L, SkillCondition.NeareastCount);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Unlimited(IntPtr L)
	{
		ToLua.Push(L, SkillCondition.Unlimited);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RandomOne(IntPtr L)
	{
		ToLua.Push(L, SkillCondition.RandomOne);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OutSelf(IntPtr L)
	{
		ToLua.Push(L, SkillCondition.OutSelf);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ById(IntPtr L)
	{
		ToLua.Push(L, SkillCondition.ById);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The number at stack slot 1 is truncated toward zero, so 2.9 becomes 2. The cast below
		// accepts any int, including ones that name no member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		SkillCondition o = (SkillCondition)arg0;
		ToLua.Push(L, o);
        return 1;
	}
}
