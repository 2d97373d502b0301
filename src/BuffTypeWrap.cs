/*
 * Binds the BuffType enum for Lua in the same shape: five read-only members, an IntToEnum
 * converter, and delegates that let generic code check and push BuffType values.
 */
using LuaInterface;
using System;

public class BuffTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(BuffType));
		L.RegVar("None", get_None, null);
		L.RegVar("Buff", get_Buff, null);
		L.RegVar("DeBuff", get_DeBuff, null);
		L.RegVar("Other", get_Other, null);
		L.RegVar("Num4", get_Num4, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<BuffType>.Check = CheckType;
		StackTraits<BuffType>.Push = Push;
	}

	static void Push(IntPtr L, BuffType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(BuffType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_None(IntPtr L)
	{
		ToLua.Push(L, BuffType.None);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Buff(IntPtr L)
	{
		ToLua.Push(L, BuffType.Buff);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DeBuff(IntPtr L)
	{
		ToLua.Push(L, BuffType.DeBuff);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Other(IntPtr L)
	{
		ToLua.Push(L, BuffType.Other);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Num4(IntPtr L)
	{
		ToLua.Push(L, BuffType.Num4);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Reads argument 1 as a Lua number and truncates it toward zero, so 2.9 becomes 2 and -1.5
		// becomes -1; a non-number reads as 0.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The enum cast accepts any integer, so 7 yields a BuffType with no named member rather
		// than an error.
		BuffType o = (BuffType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
