/*
 * Exposes the BuffRule enum to Lua as a table of read-only values plus an IntToEnum converter. It
 * also hooks BuffRule into the generic type-check and push paths so that other bindings can pass
 * it across the Lua stack.
 */
using LuaInterface;
using System;

public class BuffRuleWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(BuffRule));
		// Each getter is paired with a null setter, so Lua scripts can read these values but
		// cannot assign them.
		L.RegVar("ByTimes", get_ByTimes, null);
		L.RegVar("ByCount", get_ByCount, null);
		L.RegVar("Instead", get_Instead, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<BuffRule>.Check = CheckType;
		StackTraits<BuffRule>.Push = Push;
	}

	static void Push(IntPtr L, BuffRule arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(BuffRule), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ByTimes(IntPtr L)
	{
		ToLua.Push(L, BuffRule.ByTimes);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ByCount(IntPtr L)
	{
		ToLua.Push(L, BuffRule.ByCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instead(IntPtr L)
	{
		ToLua.Push(L, BuffRule.Instead);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		BuffRule o = (BuffRule)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
