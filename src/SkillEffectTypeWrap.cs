/*
 * Applies the same binding pattern to SkillEffectType. Register builds a Lua enum table with
 * getters for Treatment, Damage and Auxiliary and an IntToEnum function, then sets the check and
 * push hooks.
 */
using System;
using LuaInterface;


public class SkillEffectTypeWrap
{
    public static void Register(LuaState L)
    {
		L.BeginEnum(typeof(SkillEffectType));
		L.RegVar("Treatment", get_Treatment, null);
		L.RegVar("Damage", get_Damage, null);
		L.RegVar("Auxiliary", get_Auxiliary, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Assigns this class's CheckType and Push as the SkillEffectType delegates held in
		// TypeTraits and StackTraits.
		TypeTraits<SkillEffectType>.Check = CheckType;
		StackTraits<SkillEffectType>.Push = Push;
	}
	
	static void Push(IntPtr L, SkillEffectType arg)
	{
		ToLua.Push(L, arg);
	}
	
	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(SkillEffectType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Treatment(IntPtr L)
	{
		ToLua.Push(L, SkillEffectType.Treatment);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Damage(IntPtr L)
	{
		ToLua.Push(L, SkillEffectType.Damage);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Auxiliary(IntPtr L)
	{
		ToLua.Push(L, SkillEffectType.Auxiliary);
        return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// As in the SkillCondition version, fractional input is truncated, so -1.5 becomes -1, and
		// no range check is made before the cast.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		SkillEffectType o = (SkillEffectType)arg0;
		ToLua.Push(L, o);
        return 1;
	}
}
