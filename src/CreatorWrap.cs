/*
 * Exposes Creator's two factory methods to Lua through ToLua, with Register binding each Lua name
 * to a static callback. Each callback requires exactly three stack arguments (a Creator, an info
 * object and a GameObject delegate), calls the matching Creator method, pushes the resulting
 * GameObject and returns 1 as the result count. Any exception becomes a Lua error instead of
 * crossing the native boundary.
 */
using System;
using LuaInterface;

public class CreatorWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Creator), typeof(System.Object), null);
		L.RegFunction("CreateObjFactory", new LuaCSFunction(CreateObjFactory));
		L.RegFunction("CreateShootFactory", new LuaCSFunction(CreateShootFactory));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method on AOT platforms such as IL2CPP.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateObjFactory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Creator obj = (Creator)ToLua.CheckObject<Creator>(L, 1);
			TowerInfo arg0 = (TowerInfo)ToLua.CheckObject<TowerInfo>(L, 2);
			Action<UnityEngine.GameObject> arg1 = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
			UnityEngine.GameObject o = obj.CreateObjFactory(arg0,arg1);
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateShootFactory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Creator obj = (Creator)ToLua.CheckObject<Creator>(L, 1);
			BulletInfo arg0 = (BulletInfo)ToLua.CheckObject<BulletInfo>(L, 2);
			Action<UnityEngine.GameObject> arg1 = (Action<UnityEngine.GameObject>)ToLua.CheckDelegate<Action<UnityEngine.GameObject>>(L, 3);
			UnityEngine.GameObject o = obj.CreateShootFactory(arg0,arg1);
			// The info argument is a BulletInfo here, where CreateObjFactory takes a TowerInfo.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
