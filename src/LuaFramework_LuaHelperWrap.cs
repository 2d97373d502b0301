/// <summary>
/// Exposes static methods of LuaFramework.LuaHelper to Lua as a table named LuaHelper, which
/// Register builds by binding each Lua name to a wrapper below. Each wrapper follows the same path:
/// it checks how many arguments Lua passed, converts them from the Lua stack to managed values,
/// calls the matching LuaHelper method, and pushes any result back. The int each wrapper returns
/// tells Lua how many values it pushed. Any exception thrown along the way is turned into a Lua
/// error in the catch block, so the LuaState passed to Register must be alive whenever Lua calls
/// these functions.
/// </summary>
public class LuaFramework_LuaHelperWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction call must sit between BeginStaticLibs and EndStaticLibs, which open
		// and close the LuaHelper table the functions are added to.
		L.BeginStaticLibs("LuaHelper");
		L.RegFunction("GetType", GetType);
		L.RegFunction("GetPanelManager", GetPanelManager);
		L.RegFunction("GetResManager", GetResManager);
		L.RegFunction("GetSoundManager", GetSoundManager);
		L.RegFunction("GetGameManager", GetGameManager);
		L.RegFunction("OnCallLuaFunc", OnCallLuaFunc);
		L.RegFunction("OnJsonCallFunc", OnJsonCallFunc);
		L.RegFunction("GetSocketManager", GetSocketManager);
		L.RegFunction("GetTcpNetWorkManager", GetTcpNetWorkManager);
		L.RegFunction("GetTimerManager", GetTimerManager);
		L.RegFunction("GetPoolManager", GetPoolManager);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute marks the method as a callback that native Lua invokes through a LuaCSFunction
	/// delegate, which ahead-of-time compiled Mono builds need in order to call a static managed
	/// method from native code.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetType(System.IntPtr L)
	{
		try
		{
			// Exactly one argument is expected; any other count throws, and the catch below turns
			// that into a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.Type o = LuaFramework.LuaHelper.GetType(arg0);
			LuaInterface.ToLua.Push(L, o);
			// Returns 1 because exactly one value, the Type, was pushed onto the Lua stack.
			return 1;
		}
		catch (System.Exception e)
		{
			// Failed argument checks and exceptions from LuaHelper itself both end here and become
			// a Lua error rather than crossing the native boundary.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPanelManager(System.IntPtr L)
	{
		try
		{
			// The getters take no arguments, so a call such as GetPanelManager(x) raises an error
			// instead of ignoring x.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaFramework.PanelManager o = LuaFramework.LuaHelper.GetPanelManager();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetResManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaFramework.ResourceManager o = LuaFramework.LuaHelper.GetResManager();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSoundManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaFramework.SoundManager o = LuaFramework.LuaHelper.GetSoundManager();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetGameManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaFramework.GameManager o = LuaFramework.LuaHelper.GetGameManager();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnCallLuaFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The byte buffer in stack slot 1 is wrapped in a LuaByteBuffer before being handed on
			// together with the Lua function from slot 2.
			LuaInterface.LuaByteBuffer arg0 = new LuaInterface.LuaByteBuffer(LuaInterface.ToLua.CheckByteBuffer(L, 1));
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			LuaFramework.LuaHelper.OnCallLuaFunc(arg0, arg1);
			// Returns 0: this wrapper pushes nothing back to the Lua caller.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnJsonCallFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Same shape as OnCallLuaFunc, except slot 1 must be a string rather than a byte
			// buffer.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			LuaFramework.LuaHelper.OnJsonCallFunc(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSocketManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaFramework.SocketManager o = LuaFramework.LuaHelper.GetSocketManager();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetTcpNetWorkManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Framework.Net.TcpNetWork o = LuaFramework.LuaHelper.GetTcpNetWorkManager();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetTimerManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaFramework.TimerManager o = LuaFramework.LuaHelper.GetTimerManager();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPoolManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaFramework.ObjectPoolManager o = LuaFramework.LuaHelper.GetPoolManager();
			// Unlike the other getters, the pool manager is pushed with PushObject instead of the
			// typed Push overload.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

}
