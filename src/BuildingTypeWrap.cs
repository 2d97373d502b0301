/*
 * Registers BuildingType with Lua as two read-only members and an IntToEnum converter, then
 * installs its check and push delegates.
 */
using LuaInterface;
using System;

public class BuildingTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(BuildingType));
		L.RegVar("NonTaunt", get_NonTaunt, null);
		L.RegVar("Taunt", get_Taunt, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<BuildingType>.Check = CheckType;
		StackTraits<BuildingType>.Push = Push;
	}

	static void Push(IntPtr L, BuildingType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		// Generic argument checks use this to confirm that the value at stack position pos is a
		// BuildingType enum.
		return TypeChecker.CheckEnumType(typeof(BuildingType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NonTaunt(IntPtr L)
	{
		ToLua.Push(L, BuildingType.NonTaunt);
		// Returning 1 tells Lua that this function left one result, the enum value, on the stack.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Taunt(IntPtr L)
	{
		ToLua.Push(L, BuildingType.Taunt);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		BuildingType o = (BuildingType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
