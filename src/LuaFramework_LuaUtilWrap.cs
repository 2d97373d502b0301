/// <summary>
/// Binds LuaFramework.LuaUtil to Lua as a class whose functions set or read position, scale, size
/// and texture on a GameObject passed as the first argument. Register creates the class table, adds
/// the wrappers, a zero-argument constructor and a tostring handler, then closes the table. Each
/// wrapper checks the argument count, converts Lua numbers and strings to the managed parameter
/// types, forwards to the static LuaUtil method, and reports exceptions as Lua errors.
/// </summary>
public class LuaFramework_LuaUtilWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass registers LuaUtil with System.Object as its base; functions registered until
		// EndClass become members of that class table.
		L.BeginClass(typeof(LuaFramework.LuaUtil), typeof(System.Object));
		L.RegFunction("SetPosition", SetPosition);
		L.RegFunction("SetScale", SetScale);
		L.RegFunction("SetSize", SetSize);
		L.RegFunction("SetTexture", SetTexture);
		L.RegFunction("GetSize", GetSize);
		L.RegFunction("New", _CreateLuaFramework_LuaUtil);
		// Lets Lua's tostring print a LuaUtil instance through op_ToString.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLuaFramework_LuaUtil(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with an empty stack builds an instance; LuaUtil.New(x) with any argument
			// raises the invalid-arguments error.
			if (count == 0)
			{
				LuaFramework.LuaUtil obj = new LuaFramework.LuaUtil();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaFramework.LuaUtil.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetPosition(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// Lua numbers arrive as doubles and are narrowed to float, so 0.1 becomes the nearest
			// float, about 0.100000001.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			LuaFramework.LuaUtil.SetPosition(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetScale(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			LuaFramework.LuaUtil.SetScale(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSize(System.IntPtr L)
	{
		try
		{
			// SetSize takes three values: the GameObject and two numbers, one fewer than
			// SetPosition and SetScale.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			LuaFramework.LuaUtil.SetSize(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetTexture(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			// The cast to int truncates toward zero: 2.9 becomes 2 and -1.5 becomes -1.
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			LuaFramework.LuaUtil.SetTexture(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSize(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			string o = LuaFramework.LuaUtil.GetSize(arg0);
			// The string from GetSize is pushed as a Lua string and is the single return value
			// counted below.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

}
