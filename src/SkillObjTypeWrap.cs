/*
 * Exposes the SkillObjType enum to Lua as a read-only table. Register opens an enum block and
 * binds one getter per member plus IntToEnum. It then installs CheckType and Push as the generic
 * hooks for this type, so Lua code can read members or turn numbers into enum values.
 */
using System;
using LuaInterface;

public class SkillObjTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(SkillObjType));
		// The null setter makes each member read-only from Lua.
		L.RegVar("All", get_All, null);
		L.RegVar("Teammate", get_Teammate, null);
		L.RegVar("Enemy", get_Enemy, null);
		L.RegVar("Self", get_Self, null);
		L.RegVar("Hinge", get_Hinge, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These type-wide hooks are used wherever a SkillObjType is checked or pushed through the
		// generic traits.
		TypeTraits<SkillObjType>.Check = CheckType;
		StackTraits<SkillObjType>.Push = Push;
	}

	static void Push(IntPtr L, SkillObjType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(SkillObjType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_All(IntPtr L)
	{
		ToLua.Push(L, SkillObjType.All);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Teammate(IntPtr L)
	{
		ToLua.Push(L, SkillObjType.Teammate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Enemy(IntPtr L)
	{
		ToLua.Push(L, SkillObjType.Enemy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Self(IntPtr L)
	{
		ToLua.Push(L, SkillObjType.Self);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Hinge(IntPtr L)
	{
		ToLua.Push(L, SkillObjType.Hinge);
		return 1;
	}

	/// <summary>
	/// Reads the number in stack slot 1 and truncates it to int, so 2.7 becomes 2. The cast checks
	/// no range, so a value that matches no member still returns an enum.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
	    int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
	    SkillObjType o = (SkillObjType)arg0;
	    ToLua.Push(L, o);
	    return 1;
	}
}
