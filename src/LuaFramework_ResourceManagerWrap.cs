/*
 * Exposes LuaFramework.ResourceManager to Lua scripts through the tolua binding layer. Register
 * installs a class table whose entries point at the static callbacks below. When Lua calls one of
 * them, the callback reads its arguments off the Lua stack. It picks a C# overload by argument
 * count, and where counts collide it also checks runtime types. It then calls the manager, pushes
 * any result and returns how many values it pushed. Instance methods expect the manager itself at
 * stack index 1, as a colon call supplies it. Wrong arity raises a Lua error, and any C# exception
 * is turned into a Lua error instead of escaping into native code.
 */
using System;
using System.Text;
using DG.Tweening;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Holds no state of its own; every member is static and works only on the Lua stack it is handed
/// and on the ResourceManager objects found there.
/// </summary>
public class LuaFramework_ResourceManagerWrap
{
	/// <summary>
	/// Must run while the Lua state is open, because BeginClass and EndClass bracket the
	/// registrations; a name registered outside that bracket would not land in this class table.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing Manager as the base type lets Lua lookups that miss on this table fall through
		// to members registered for the base class.
		L.BeginClass(typeof(LuaFramework.ResourceManager), typeof(Manager));
		L.RegFunction("Initialize", new LuaCSFunction(Initialize));
		L.RegFunction("ShowResourceView", new LuaCSFunction(ShowResourceView));
		L.RegFunction("IsShowResourceView", new LuaCSFunction(IsShowResourceView));
		L.RegFunction("LoadAsset", new LuaCSFunction(LoadAsset));
		L.RegFunction("LoadAssetAsync", new LuaCSFunction(LoadAssetAsync));
		L.RegFunction("UnloadAsset", new LuaCSFunction(UnloadAsset));
		L.RegFunction("LoadSprite", new LuaCSFunction(LoadSprite));
		L.RegFunction("LoadPrefab", new LuaCSFunction(LoadPrefab));
		L.RegFunction("LoadSkeletonDataAsset", new LuaCSFunction(LoadSkeletonDataAsset));
		L.RegFunction("LoadBundle", new LuaCSFunction(LoadBundle));
		L.RegFunction("LoadBundleAsync", new LuaCSFunction(LoadBundleAsync));
		L.RegFunction("UnloadBundle", new LuaCSFunction(UnloadBundle));
		L.RegFunction("LoadDataAsync", new LuaCSFunction(LoadDataAsync));
		L.RegFunction("FileExists", new LuaCSFunction(FileExists));
		L.RegFunction("GetFileSize", new LuaCSFunction(GetFileSize));
		L.RegFunction("LoadData", new LuaCSFunction(LoadData));
		L.RegFunction("LoadText", new LuaCSFunction(LoadText));
		L.RegFunction("TBLoadPrefab", new LuaCSFunction(TBLoadPrefab));
		L.RegFunction("LoadTexture", new LuaCSFunction(LoadTexture));
		L.RegFunction("LoadPhotoTexture", new LuaCSFunction(LoadPhotoTexture));
		L.RegFunction("LoadShader", new LuaCSFunction(LoadShader));
		L.RegFunction("LoadFromCacheDirect", new LuaCSFunction(LoadFromCacheDirect));
		// Maps Lua's == on two wrapped objects to op_Equality, so the comparison uses Unity's
		// object equality rather than plain userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		// Lets tostring() on a wrapped manager produce the C# ToString text through tolua's shared
		// helper.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Passing null as the setter makes mono readable from Lua but not assignable; only
		// get_mono is wired.
		L.RegVar("mono", new LuaCSFunction(get_mono), null);
		// Closes the class so the registered functions become visible under the type's Lua name.
		L.EndClass();
	}

	/// <summary>
	/// Accepts 2 stack values (manager, string) or 3 (manager, string, callback). For example,
	/// mgr:Initialize("x", cb) puts 3 values on the stack and takes the delegate overload. Returns
	/// no Lua values on success.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Initialize(IntPtr L)
	{
		int result;
		try
		{
			// The stack count includes the manager passed as self, so a Lua call with one explicit
			// argument reports 2 here.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				resourceManager.Initialize(text);
				result = 0;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// CheckDelegate raises a Lua error when index 3 cannot be turned into an Action,
				// so a non-function third argument never reaches Initialize.
				Action action = (Action)ToLua.CheckDelegate<Action>(L, 3);
				resourceManager.Initialize(text, action);
				result = 0;
			}
			else
			{
				// Any count other than 2 or 3 lands here; luaL_throw raises the Lua error, and its
				// int return only satisfies the callback signature.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.Initialize");
			}
		}
		catch (Exception ex)
		{
			// Catching every exception here keeps C# exceptions from unwinding through the native
			// Lua call frame; the error is re-raised on the Lua side instead.
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Takes exactly the manager and one boolean and forwards the flag; returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowResourceView(IntPtr L)
	{
		int result;
		try
		{
			// Unlike the count-dispatching wrappers, this one has a single overload, so it checks
			// for exactly 2 stack values and raises an error otherwise.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			// luaL_checkboolean rejects a missing or non-boolean second argument rather than
			// treating it as false.
			bool flag = LuaDLL.luaL_checkboolean(L, 2);
			resourceManager.ShowResourceView(flag);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Reads the manager's flag and hands it back as a Lua boolean; only the manager itself is
	/// taken as input.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsShowResourceView(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			bool value = resourceManager.IsShowResourceView();
			LuaDLL.lua_pushboolean(L, value);
			// Returning 1 tells Lua that exactly one value, the boolean just pushed, is the call's
			// result.
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Picks the overload purely by stack count (2 to 6) with no type probing, because each count
	/// maps to one argument list. Every missing trailing argument is filled with a fixed default.
	/// For example, mgr:LoadAsset("a", "b") gives a count of 3, so the call becomes LoadAsset("a",
	/// "b", null, AssetCache.ShortTime, LoadSource.Auto). The loaded Unity object is returned, or
	/// whatever ToLua.Push makes of a null result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAsset(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// With only a path given, the bundle name and type are null, the cache policy is
				// ShortTime and the source is Auto.
				Object @object = resourceManager.LoadAsset(text, null, null, AssetCache.ShortTime, LoadSource.Auto);
				ToLua.Push(L, @object);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Object object2 = resourceManager.LoadAsset(text, assetBundleName, null, AssetCache.ShortTime, LoadSource.Auto);
				ToLua.Push(L, object2);
				result = 1;
			}
			else if (num == 4)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				// CheckMonoType requires index 4 to be a Type value exposed to Lua; a string type
				// name is not accepted here.
				Type type = ToLua.CheckMonoType(L, 4);
				Object object3 = resourceManager.LoadAsset(text, assetBundleName, type, AssetCache.ShortTime, LoadSource.Auto);
				ToLua.Push(L, object3);
				result = 1;
			}
			else if (num == 5)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				// Enum arguments arrive as tolua-wrapped values and are checked against the
				// AssetCache type, so a plain Lua number fails the check.
				AssetCache assetCache = (AssetCache)ToLua.CheckObject(L, 5, typeof(AssetCache));
				Object object4 = resourceManager.LoadAsset(text, assetBundleName, type, assetCache, LoadSource.Auto);
				ToLua.Push(L, object4);
				result = 1;
			}
			else if (num == 6)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				AssetCache assetCache = (AssetCache)ToLua.CheckObject(L, 5, typeof(AssetCache));
				// The sixth value is the only way to choose a source other than Auto; every
				// shorter form hard-codes LoadSource.Auto.
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 6, typeof(LoadSource));
				Object object5 = resourceManager.LoadAsset(text, assetBundleName, type, assetCache, loadSource);
				ToLua.Push(L, object5);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadAsset");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Accepts 2 to 9 stack values. Counts 2 to 4 map to one overload each. From 5 upward several
	/// overloads share a count, so branches are tried in order and the first whose TypeChecker test
	/// passes wins. The callback can be an Action&lt;Object&gt;, a LuaFunction or a
	/// FunctionWrapper. Only the first two take a timeout, so for the FunctionWrapper forms every
	/// later argument sits one position earlier. Each success pushes the LoadTaskR handle so Lua
	/// can track the request.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAssetAsync(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// The explicit cast on null selects the FunctionWrapper overload; without it the
				// call would be ambiguous between the callback overloads.
				LoadTaskR loadTaskR = resourceManager.LoadAssetAsync(text, null, null, (FunctionWrapper)null, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				LoadTaskR loadTaskR2 = resourceManager.LoadAssetAsync(text, assetBundleName, null, (FunctionWrapper)null, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR2);
				result = 1;
			}
			else if (num == 4)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				LoadTaskR loadTaskR3 = resourceManager.LoadAssetAsync(text, assetBundleName, type, (FunctionWrapper)null, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR3);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<Action<Object>>(L, 5))
			{
				// Reached only when index 5 passes the Action<Object> check, so the unchecked
				// ToObject below is covered by that test.
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				Action<Object> action = (Action<Object>)ToLua.ToObject(L, 5);
				// Callback forms without an explicit timeout pass 0 for it, along with ShortTime
				// caching, Auto source and Normal priority.
				LoadTaskR loadTaskR4 = resourceManager.LoadAssetAsync(text, assetBundleName, type, action, 0f, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR4);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<LuaFunction>(L, 5))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				// ToLuaFunction is used without a check because the guard above already confirmed
				// index 5 is a Lua function value.
				LuaFunction func = ToLua.ToLuaFunction(L, 5);
				LoadTaskR loadTaskR5 = resourceManager.LoadAssetAsync(text, assetBundleName, type, func, 0f, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR5);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<FunctionWrapper>(L, 5))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				FunctionWrapper wrappedFunc = (FunctionWrapper)ToLua.ToObject(L, 5);
				// The FunctionWrapper overload has no timeout parameter, so nothing is passed
				// between the callback and the cache policy.
				LoadTaskR loadTaskR6 = resourceManager.LoadAssetAsync(text, assetBundleName, type, wrappedFunc, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR6);
				result = 1;
			}
			else if (num == 6 && TypeChecker.CheckTypes<Action<Object>, float>(L, 5))
			{
				// Five-value forms do not allow a timeout; passing one needs 6 values, with the
				// number at index 6.
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				Action<Object> action2 = (Action<Object>)ToLua.ToObject(L, 5);
				// lua_tonumber returns a double, which is narrowed to float; a Lua value of 2.5
				// arrives as 2.5f.
				float timeout = (float)LuaDLL.lua_tonumber(L, 6);
				LoadTaskR loadTaskR7 = resourceManager.LoadAssetAsync(text, assetBundleName, type, action2, timeout, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR7);
				result = 1;
			}
			else if (num == 6 && TypeChecker.CheckTypes<LuaFunction, float>(L, 5))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				LuaFunction func2 = ToLua.ToLuaFunction(L, 5);
				float timeout2 = (float)LuaDLL.lua_tonumber(L, 6);
				LoadTaskR loadTaskR8 = resourceManager.LoadAssetAsync(text, assetBundleName, type, func2, timeout2, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR8);
				result = 1;
			}
			else if (num == 6 && TypeChecker.CheckTypes<FunctionWrapper, AssetCache>(L, 5))
			{
				// Here index 6 is an AssetCache rather than a number, which is what separates this
				// case from the two 6-value timeout forms before it.
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				FunctionWrapper wrappedFunc2 = (FunctionWrapper)ToLua.ToObject(L, 5);
				AssetCache cache = (AssetCache)ToLua.ToObject(L, 6);
				LoadTaskR loadTaskR9 = resourceManager.LoadAssetAsync(text, assetBundleName, type, wrappedFunc2, cache, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR9);
				result = 1;
			}
			else if (num == 7 && TypeChecker.CheckTypes<FunctionWrapper, AssetCache, LoadSource>(L, 5))
			{
				// Seven values with a wrapper mean wrapper, cache and source, with the source at
				// index 7 where the other callback forms still expect a cache.
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				FunctionWrapper wrappedFunc3 = (FunctionWrapper)ToLua.ToObject(L, 5);
				AssetCache cache2 = (AssetCache)ToLua.ToObject(L, 6);
				LoadSource loadSource = (LoadSource)ToLua.ToObject(L, 7);
				LoadTaskR loadTaskR10 = resourceManager.LoadAssetAsync(text, assetBundleName, type, wrappedFunc3, cache2, loadSource, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR10);
				result = 1;
			}
			else if (num == 7 && TypeChecker.CheckTypes<LuaFunction, float, AssetCache>(L, 5))
			{
				// The LuaFunction form is tried before the Action<Object> form at this count, the
				// reverse of the 5- and 6-value order, so a value passing both checks is routed
				// differently depending on the count.
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				LuaFunction func3 = ToLua.ToLuaFunction(L, 5);
				float timeout3 = (float)LuaDLL.lua_tonumber(L, 6);
				AssetCache cache3 = (AssetCache)ToLua.ToObject(L, 7);
				LoadTaskR loadTaskR11 = resourceManager.LoadAssetAsync(text, assetBundleName, type, func3, timeout3, cache3, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR11);
				result = 1;
			}
			else if (num == 7 && TypeChecker.CheckTypes<Action<Object>, float, AssetCache>(L, 5))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				Action<Object> action3 = (Action<Object>)ToLua.ToObject(L, 5);
				float timeout4 = (float)LuaDLL.lua_tonumber(L, 6);
				AssetCache cache4 = (AssetCache)ToLua.ToObject(L, 7);
				LoadTaskR loadTaskR12 = resourceManager.LoadAssetAsync(text, assetBundleName, type, action3, timeout4, cache4, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR12);
				result = 1;
			}
			else if (num == 8 && TypeChecker.CheckTypes<LuaFunction, float, AssetCache, LoadSource>(L, 5))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				LuaFunction func4 = ToLua.ToLuaFunction(L, 5);
				float timeout5 = (float)LuaDLL.lua_tonumber(L, 6);
				AssetCache cache5 = (AssetCache)ToLua.ToObject(L, 7);
				LoadSource loadSource2 = (LoadSource)ToLua.ToObject(L, 8);
				// An 8-value call with a Lua function fixes everything except priority, which
				// stays Normal.
				LoadTaskR loadTaskR13 = resourceManager.LoadAssetAsync(text, assetBundleName, type, func4, timeout5, cache5, loadSource2, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR13);
				result = 1;
			}
			else if (num == 8 && TypeChecker.CheckTypes<FunctionWrapper, AssetCache, LoadSource, LoadPriority>(L, 5))
			{
				// The only FunctionWrapper form that sets priority: the wrapper at index 5, cache
				// 6, source 7, priority 8. Compare the function forms, which need 9 values to
				// reach priority.
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				FunctionWrapper wrappedFunc4 = (FunctionWrapper)ToLua.ToObject(L, 5);
				AssetCache cache6 = (AssetCache)ToLua.ToObject(L, 6);
				LoadSource loadSource3 = (LoadSource)ToLua.ToObject(L, 7);
				LoadPriority priority = (LoadPriority)ToLua.ToObject(L, 8);
				LoadTaskR loadTaskR14 = resourceManager.LoadAssetAsync(text, assetBundleName, type, wrappedFunc4, cache6, loadSource3, priority);
				ToLua.PushObject(L, loadTaskR14);
				result = 1;
			}
			else if (num == 8 && TypeChecker.CheckTypes<Action<Object>, float, AssetCache, LoadSource>(L, 5))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				Action<Object> action4 = (Action<Object>)ToLua.ToObject(L, 5);
				float timeout6 = (float)LuaDLL.lua_tonumber(L, 6);
				AssetCache cache7 = (AssetCache)ToLua.ToObject(L, 7);
				LoadSource loadSource4 = (LoadSource)ToLua.ToObject(L, 8);
				LoadTaskR loadTaskR15 = resourceManager.LoadAssetAsync(text, assetBundleName, type, action4, timeout6, cache7, loadSource4, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR15);
				result = 1;
			}
			else if (num == 9 && TypeChecker.CheckTypes<LuaFunction, float, AssetCache, LoadSource, LoadPriority>(L, 5))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				LuaFunction func5 = ToLua.ToLuaFunction(L, 5);
				float timeout7 = (float)LuaDLL.lua_tonumber(L, 6);
				AssetCache cache8 = (AssetCache)ToLua.ToObject(L, 7);
				LoadSource loadSource5 = (LoadSource)ToLua.ToObject(L, 8);
				LoadPriority priority2 = (LoadPriority)ToLua.ToObject(L, 9);
				// The full 9-value form passes every argument through and leaves no default in
				// place.
				LoadTaskR loadTaskR16 = resourceManager.LoadAssetAsync(text, assetBundleName, type, func5, timeout7, cache8, loadSource5, priority2);
				ToLua.PushObject(L, loadTaskR16);
				result = 1;
			}
			else if (num == 9 && TypeChecker.CheckTypes<Action<Object>, float, AssetCache, LoadSource, LoadPriority>(L, 5))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Type type = ToLua.CheckMonoType(L, 4);
				Action<Object> action5 = (Action<Object>)ToLua.ToObject(L, 5);
				float timeout8 = (float)LuaDLL.lua_tonumber(L, 6);
				AssetCache cache9 = (AssetCache)ToLua.ToObject(L, 7);
				LoadSource loadSource6 = (LoadSource)ToLua.ToObject(L, 8);
				LoadPriority priority3 = (LoadPriority)ToLua.ToObject(L, 9);
				LoadTaskR loadTaskR17 = resourceManager.LoadAssetAsync(text, assetBundleName, type, action5, timeout8, cache9, loadSource6, priority3);
				ToLua.PushObject(L, loadTaskR17);
				result = 1;
			}
			else
			{
				// Reached on counts below 2 or above 9, and also on any count whose argument types
				// match none of the guarded branches.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadAssetAsync");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// The count selects among three UnloadAsset overloads. The boolean result from the manager is
	/// returned to Lua unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadAsset(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// The 2-value case calls the single-argument overload, so any defaults it applies
				// live in ResourceManager, not here.
				bool value = resourceManager.UnloadAsset(text);
				LuaDLL.lua_pushboolean(L, value);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				// With a bundle name but no source, LoadSource.Auto is filled in.
				bool value2 = resourceManager.UnloadAsset(text, assetBundleName, LoadSource.Auto);
				LuaDLL.lua_pushboolean(L, value2);
				result = 1;
			}
			else if (num == 4)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				// Like the other enum arguments, the source must be a wrapped LoadSource value;
				// CheckObject raises a Lua error otherwise.
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 4, typeof(LoadSource));
				bool value3 = resourceManager.UnloadAsset(text, assetBundleName, loadSource);
				LuaDLL.lua_pushboolean(L, value3);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.UnloadAsset");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Only the 4-value form is accepted: manager, sprite path, bundle name and a callback. The
	/// callback's runtime type decides the overload, and the LoadTaskR handle is returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadSprite(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The Action<Object> check runs first, so an argument that passes it never reaches the
			// LuaFunction branch below.
			if (num == 4 && TypeChecker.CheckTypes<Action<Object>>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				Action<Object> action = (Action<Object>)ToLua.ToObject(L, 4);
				LoadTaskR loadTaskR = resourceManager.LoadSprite(text, assetBundleName, action);
				ToLua.PushObject(L, loadTaskR);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<LuaFunction>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				LuaFunction func = ToLua.ToLuaFunction(L, 4);
				LoadTaskR loadTaskR2 = resourceManager.LoadSprite(text, assetBundleName, func);
				ToLua.PushObject(L, loadTaskR2);
				result = 1;
			}
			else
			{
				// Any other count, or a fourth argument that is neither callback type, ends here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadSprite");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Spans 2 to 8 stack values. Where counts collide, the type at index 3 separates a single
	/// bundle-name string from a string[] of names. Branches that pass a name array, or a string
	/// with an Action&lt;Object[]&gt;, push nothing and return 0. The remaining branches return the
	/// LoadTaskR. Counts 6 to 8 have one form each and use strict Check calls, so wrong types there
	/// raise errors instead of falling through to another overload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadPrefab(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// The path-only form defaults to no bundle, no callback, ShortTime caching, Auto
				// source, Normal priority and a timeout of 0.
				LoadTaskR loadTaskR = resourceManager.LoadPrefab(text, (string)null, (LuaFunction)null, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal, 0f);
				ToLua.PushObject(L, loadTaskR);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes<string>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// ToString skips the check because the guard above confirmed index 3 is a string.
				string assetBundleName = ToLua.ToString(L, 3);
				LoadTaskR loadTaskR2 = resourceManager.LoadPrefab(text, assetBundleName, (LuaFunction)null, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal, 0f);
				ToLua.PushObject(L, loadTaskR2);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes<LuaFunction>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				// When the third value is a Lua function it is taken as the callback, and the
				// two-argument overload applies whatever defaults it has itself.
				LoadTaskR loadTaskR3 = resourceManager.LoadPrefab(text, func);
				ToLua.PushObject(L, loadTaskR3);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<string[], Action<Object[]>>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// ToStringArray converts the Lua value already verified as string[] at index 3
				// into a C# array of names.
				string[] names = ToLua.ToStringArray(L, 3);
				Action<Object[]> action = (Action<Object[]>)ToLua.ToObject(L, 4);
				resourceManager.LoadPrefab(text, names, action, 0f);
				// This form hands results to the Action<Object[]> callback only, so Lua receives
				// no return values.
				result = 0;
			}
			else if (num == 4 && TypeChecker.CheckTypes<string, Action<Object[]>>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.ToString(L, 3);
				Action<Object[]> action2 = (Action<Object[]>)ToLua.ToObject(L, 4);
				resourceManager.LoadPrefab(text, assetBundleName, action2, 0f);
				result = 0;
			}
			else if (num == 4 && TypeChecker.CheckTypes<string[], LuaFunction>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string[] names = ToLua.ToStringArray(L, 3);
				LuaFunction func2 = ToLua.ToLuaFunction(L, 4);
				resourceManager.LoadPrefab(text, names, func2, 0f);
				result = 0;
			}
			else if (num == 4 && TypeChecker.CheckTypes<string, LuaFunction>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.ToString(L, 3);
				LuaFunction func3 = ToLua.ToLuaFunction(L, 4);
				// Unlike the string-plus-Action form above, this string-plus-LuaFunction form goes
				// through the full-argument overload and returns a LoadTaskR.
				LoadTaskR loadTaskR4 = resourceManager.LoadPrefab(text, assetBundleName, func3, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal, 0f);
				ToLua.PushObject(L, loadTaskR4);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<string[], Action<Object[]>, float>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string[] names = ToLua.ToStringArray(L, 3);
				Action<Object[]> action3 = (Action<Object[]>)ToLua.ToObject(L, 4);
				float timeout = (float)LuaDLL.lua_tonumber(L, 5);
				resourceManager.LoadPrefab(text, names, action3, timeout);
				result = 0;
			}
			else if (num == 5 && TypeChecker.CheckTypes<string[], LuaFunction, float>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string[] names = ToLua.ToStringArray(L, 3);
				LuaFunction func4 = ToLua.ToLuaFunction(L, 4);
				float timeout2 = (float)LuaDLL.lua_tonumber(L, 5);
				resourceManager.LoadPrefab(text, names, func4, timeout2);
				result = 0;
			}
			else if (num == 5 && TypeChecker.CheckTypes<string, LuaFunction, AssetCache>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.ToString(L, 3);
				LuaFunction func5 = ToLua.ToLuaFunction(L, 4);
				// At index 5 an AssetCache, not a number, marks the cache-policy form; the timeout
				// stays 0.
				AssetCache cacheType = (AssetCache)ToLua.ToObject(L, 5);
				LoadTaskR loadTaskR5 = resourceManager.LoadPrefab(text, assetBundleName, func5, cacheType, LoadSource.Auto, LoadPriority.Normal, 0f);
				ToLua.PushObject(L, loadTaskR5);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<string, Action<Object[]>, float>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.ToString(L, 3);
				Action<Object[]> action4 = (Action<Object[]>)ToLua.ToObject(L, 4);
				float timeout3 = (float)LuaDLL.lua_tonumber(L, 5);
				// The timeout applies to the Action<Object[]> overload, which again returns
				// nothing to Lua.
				resourceManager.LoadPrefab(text, assetBundleName, action4, timeout3);
				result = 0;
			}
			else if (num == 6)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				// From 6 values on, the callback must be a Lua function; CheckLuaFunction raises
				// an error for a C# delegate or any other value.
				LuaFunction func6 = ToLua.CheckLuaFunction(L, 4);
				AssetCache cacheType2 = (AssetCache)ToLua.CheckObject(L, 5, typeof(AssetCache));
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 6, typeof(LoadSource));
				LoadTaskR loadTaskR6 = resourceManager.LoadPrefab(text, assetBundleName, func6, cacheType2, loadSource, LoadPriority.Normal, 0f);
				ToLua.PushObject(L, loadTaskR6);
				result = 1;
			}
			else if (num == 7)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				LuaFunction func7 = ToLua.CheckLuaFunction(L, 4);
				AssetCache cacheType3 = (AssetCache)ToLua.CheckObject(L, 5, typeof(AssetCache));
				LoadSource loadSource2 = (LoadSource)ToLua.CheckObject(L, 6, typeof(LoadSource));
				// Priority is the seventh value only in this form; the 6-value form fixes it at
				// Normal.
				LoadPriority priority = (LoadPriority)ToLua.CheckObject(L, 7, typeof(LoadPriority));
				LoadTaskR loadTaskR7 = resourceManager.LoadPrefab(text, assetBundleName, func7, cacheType3, loadSource2, priority, 0f);
				ToLua.PushObject(L, loadTaskR7);
				result = 1;
			}
			else if (num == 8)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.CheckString(L, 3);
				LuaFunction func8 = ToLua.CheckLuaFunction(L, 4);
				AssetCache cacheType4 = (AssetCache)ToLua.CheckObject(L, 5, typeof(AssetCache));
				LoadSource loadSource3 = (LoadSource)ToLua.CheckObject(L, 6, typeof(LoadSource));
				LoadPriority priority2 = (LoadPriority)ToLua.CheckObject(L, 7, typeof(LoadPriority));
				// luaL_checknumber raises a Lua error when index 8 is missing or not a number,
				// then the double is narrowed to float.
				float timeout4 = (float)LuaDLL.luaL_checknumber(L, 8);
				LoadTaskR loadTaskR8 = resourceManager.LoadPrefab(text, assetBundleName, func8, cacheType4, loadSource3, priority2, timeout4);
				ToLua.PushObject(L, loadTaskR8);
				result = 1;
			}
			else
			{
				// Counts of 0, 1 or above 8 end here, as do counts from 3 to 5 whose types fit no
				// listed combination.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadPrefab");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Accepts 3 values (manager, name, target GameObject) or 5 (adding a texture name and a
	/// boolean). A 4-value call is rejected because no overload takes the texture name alone.
	/// Returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadSkeletonDataAsset(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// The GameObject is checked against its exact type, so a component or a nil value
				// raises a Lua error here.
				GameObject obj = (GameObject)ToLua.CheckObject(L, 3, typeof(GameObject));
				resourceManager.LoadSkeletonDataAsset(text, obj);
				result = 0;
			}
			else if (num == 5)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				GameObject obj2 = (GameObject)ToLua.CheckObject(L, 3, typeof(GameObject));
				string spineTextureName = ToLua.CheckString(L, 4);
				bool blackWhite = LuaDLL.luaL_checkboolean(L, 5);
				// The texture name and the boolean are both required together in this form;
				// luaL_checkboolean rejects a missing or non-boolean fifth value.
				resourceManager.LoadSkeletonDataAsset(text, obj2, spineTextureName, blackWhite);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadSkeletonDataAsset");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Loads a bundle synchronously and returns the AssetBundle to Lua; the source defaults to Auto
	/// when only the name is given.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadBundle(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				AssetBundle assetBundle = resourceManager.LoadBundle(text, LoadSource.Auto);
				// The bundle is pushed as a wrapped Unity object, so Lua receives the same handle
				// ResourceManager returned.
				ToLua.Push(L, assetBundle);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 3, typeof(LoadSource));
				AssetBundle assetBundle = resourceManager.LoadBundle(text, loadSource);
				ToLua.Push(L, assetBundle);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadBundle");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Accepts 3 to 6 values and checks the type of everything from index 3 on to choose among
	/// wrapper, delegate and Lua function forms. As in LoadAssetAsync, only the delegate and Lua
	/// function forms take a timeout, so the wrapper forms carry source and priority one slot
	/// earlier. Each success returns the LoadTaskR.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadBundleAsync(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The wrapper check comes first here, unlike LoadAssetAsync, where delegate forms are
			// tried before the wrapper at the same count.
			if (num == 3 && TypeChecker.CheckTypes<FunctionWrapper>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				FunctionWrapper wrappedFunc = (FunctionWrapper)ToLua.ToObject(L, 3);
				LoadTaskR loadTaskR = resourceManager.LoadBundleAsync(text, wrappedFunc, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes<Action<AssetBundle>>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Action<AssetBundle> action = (Action<AssetBundle>)ToLua.ToObject(L, 3);
				// The Action<AssetBundle> form passes a timeout of 0 and the Auto source with
				// Normal priority when only the callback is given.
				LoadTaskR loadTaskR2 = resourceManager.LoadBundleAsync(text, action, 0f, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR2);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes<LuaFunction>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				LoadTaskR loadTaskR3 = resourceManager.LoadBundleAsync(text, func, 0f, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR3);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<Action<AssetBundle>, float>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Action<AssetBundle> action2 = (Action<AssetBundle>)ToLua.ToObject(L, 3);
				float timeout = (float)LuaDLL.lua_tonumber(L, 4);
				LoadTaskR loadTaskR4 = resourceManager.LoadBundleAsync(text, action2, timeout, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR4);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<LuaFunction, float>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				LuaFunction func2 = ToLua.ToLuaFunction(L, 3);
				float timeout2 = (float)LuaDLL.lua_tonumber(L, 4);
				LoadTaskR loadTaskR5 = resourceManager.LoadBundleAsync(text, func2, timeout2, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR5);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<FunctionWrapper, LoadSource>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				FunctionWrapper wrappedFunc2 = (FunctionWrapper)ToLua.ToObject(L, 3);
				LoadSource loadSource = (LoadSource)ToLua.ToObject(L, 4);
				// With a wrapper, the fourth value is already the source; in the callback forms,
				// the fourth value is a timeout number.
				LoadTaskR loadTaskR6 = resourceManager.LoadBundleAsync(text, wrappedFunc2, loadSource, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR6);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<LuaFunction, float, LoadSource>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				LuaFunction func3 = ToLua.ToLuaFunction(L, 3);
				float timeout3 = (float)LuaDLL.lua_tonumber(L, 4);
				LoadSource loadSource2 = (LoadSource)ToLua.ToObject(L, 5);
				LoadTaskR loadTaskR7 = resourceManager.LoadBundleAsync(text, func3, timeout3, loadSource2, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR7);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<Action<AssetBundle>, float, LoadSource>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Action<AssetBundle> action3 = (Action<AssetBundle>)ToLua.ToObject(L, 3);
				float timeout4 = (float)LuaDLL.lua_tonumber(L, 4);
				LoadSource loadSource3 = (LoadSource)ToLua.ToObject(L, 5);
				LoadTaskR loadTaskR8 = resourceManager.LoadBundleAsync(text, action3, timeout4, loadSource3, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR8);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<FunctionWrapper, LoadSource, LoadPriority>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				FunctionWrapper wrappedFunc3 = (FunctionWrapper)ToLua.ToObject(L, 3);
				LoadSource loadSource4 = (LoadSource)ToLua.ToObject(L, 4);
				LoadPriority priority = (LoadPriority)ToLua.ToObject(L, 5);
				// Three values after the name (wrapper, source, priority) complete the wrapper
				// form; the callback forms need four to reach priority.
				LoadTaskR loadTaskR9 = resourceManager.LoadBundleAsync(text, wrappedFunc3, loadSource4, priority);
				ToLua.PushObject(L, loadTaskR9);
				result = 1;
			}
			else if (num == 6 && TypeChecker.CheckTypes<Action<AssetBundle>, float, LoadSource, LoadPriority>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Action<AssetBundle> action4 = (Action<AssetBundle>)ToLua.ToObject(L, 3);
				float timeout5 = (float)LuaDLL.lua_tonumber(L, 4);
				LoadSource loadSource5 = (LoadSource)ToLua.ToObject(L, 5);
				LoadPriority priority2 = (LoadPriority)ToLua.ToObject(L, 6);
				// The 6-value delegate form is tried before the Lua function form, so for a value
				// passing both checks the delegate overload is used.
				LoadTaskR loadTaskR10 = resourceManager.LoadBundleAsync(text, action4, timeout5, loadSource5, priority2);
				ToLua.PushObject(L, loadTaskR10);
				result = 1;
			}
			else if (num == 6 && TypeChecker.CheckTypes<LuaFunction, float, LoadSource, LoadPriority>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				LuaFunction func4 = ToLua.ToLuaFunction(L, 3);
				float timeout6 = (float)LuaDLL.lua_tonumber(L, 4);
				LoadSource loadSource6 = (LoadSource)ToLua.ToObject(L, 5);
				LoadPriority priority3 = (LoadPriority)ToLua.ToObject(L, 6);
				LoadTaskR loadTaskR11 = resourceManager.LoadBundleAsync(text, func4, timeout6, loadSource6, priority3);
				ToLua.PushObject(L, loadTaskR11);
				result = 1;
			}
			else
			{
				// Reached for counts outside 3 to 6 or for type combinations none of the branches
				// list.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadBundleAsync");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Mirrors LoadBundle's argument rules and returns the manager's boolean result from the
	/// unload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadBundle(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				// Without an explicit source, the unload asks for LoadSource.Auto, the same
				// default LoadBundle uses.
				bool value = resourceManager.UnloadBundle(text, LoadSource.Auto);
				LuaDLL.lua_pushboolean(L, value);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 3, typeof(LoadSource));
				bool value2 = resourceManager.UnloadBundle(text, loadSource);
				LuaDLL.lua_pushboolean(L, value2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.UnloadBundle");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Loads raw data asynchronously as the given Type, with the callback at index 4. Callbacks can
	/// be a LuaFunction, a FunctionWrapper or an Action&lt;object&gt;. Here object is the System
	/// type, so any loaded value fits, not only Unity objects. Counts run from 3 to 7, and each
	/// success returns the LoadTaskR.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadDataAsync(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				// The 3-value form starts the load with no callback, through the wrapper overload
				// with a null wrapper, Auto source and Normal priority.
				LoadTaskR loadTaskR = resourceManager.LoadDataAsync(text, type, (FunctionWrapper)null, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<LuaFunction>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				LuaFunction func = ToLua.ToLuaFunction(L, 4);
				// Here the Lua function form is tried before the wrapper and delegate forms at
				// index 4, and gets a timeout of 0.
				LoadTaskR loadTaskR2 = resourceManager.LoadDataAsync(text, type, func, 0f, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR2);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<FunctionWrapper>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				FunctionWrapper wrappedFunc = (FunctionWrapper)ToLua.ToObject(L, 4);
				LoadTaskR loadTaskR3 = resourceManager.LoadDataAsync(text, type, wrappedFunc, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR3);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<Action<object>>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				Action<object> action = (Action<object>)ToLua.ToObject(L, 4);
				LoadTaskR loadTaskR4 = resourceManager.LoadDataAsync(text, type, action, 0f, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR4);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<Action<object>, float>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				Action<object> action2 = (Action<object>)ToLua.ToObject(L, 4);
				float timeout = (float)LuaDLL.lua_tonumber(L, 5);
				LoadTaskR loadTaskR5 = resourceManager.LoadDataAsync(text, type, action2, timeout, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR5);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<FunctionWrapper, LoadSource>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				FunctionWrapper wrappedFunc2 = (FunctionWrapper)ToLua.ToObject(L, 4);
				// The wrapper form again has no timeout, so index 5 holds the source rather than a
				// number.
				LoadSource loadSource = (LoadSource)ToLua.ToObject(L, 5);
				LoadTaskR loadTaskR6 = resourceManager.LoadDataAsync(text, type, wrappedFunc2, loadSource, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR6);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes<LuaFunction, float>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				LuaFunction func2 = ToLua.ToLuaFunction(L, 4);
				float timeout2 = (float)LuaDLL.lua_tonumber(L, 5);
				LoadTaskR loadTaskR7 = resourceManager.LoadDataAsync(text, type, func2, timeout2, LoadSource.Auto, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR7);
				result = 1;
			}
			else if (num == 6 && TypeChecker.CheckTypes<LuaFunction, float, LoadSource>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				LuaFunction func3 = ToLua.ToLuaFunction(L, 4);
				float timeout3 = (float)LuaDLL.lua_tonumber(L, 5);
				LoadSource loadSource2 = (LoadSource)ToLua.ToObject(L, 6);
				LoadTaskR loadTaskR8 = resourceManager.LoadDataAsync(text, type, func3, timeout3, loadSource2, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR8);
				result = 1;
			}
			else if (num == 6 && TypeChecker.CheckTypes<FunctionWrapper, LoadSource, LoadPriority>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				FunctionWrapper wrappedFunc3 = (FunctionWrapper)ToLua.ToObject(L, 4);
				LoadSource loadSource3 = (LoadSource)ToLua.ToObject(L, 5);
				LoadPriority priority = (LoadPriority)ToLua.ToObject(L, 6);
				LoadTaskR loadTaskR9 = resourceManager.LoadDataAsync(text, type, wrappedFunc3, loadSource3, priority);
				ToLua.PushObject(L, loadTaskR9);
				result = 1;
			}
			else if (num == 6 && TypeChecker.CheckTypes<Action<object>, float, LoadSource>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				Action<object> action3 = (Action<object>)ToLua.ToObject(L, 4);
				float timeout4 = (float)LuaDLL.lua_tonumber(L, 5);
				LoadSource loadSource4 = (LoadSource)ToLua.ToObject(L, 6);
				LoadTaskR loadTaskR10 = resourceManager.LoadDataAsync(text, type, action3, timeout4, loadSource4, LoadPriority.Normal);
				ToLua.PushObject(L, loadTaskR10);
				result = 1;
			}
			else if (num == 7 && TypeChecker.CheckTypes<LuaFunction, float, LoadSource, LoadPriority>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				LuaFunction func4 = ToLua.ToLuaFunction(L, 4);
				float timeout5 = (float)LuaDLL.lua_tonumber(L, 5);
				LoadSource loadSource5 = (LoadSource)ToLua.ToObject(L, 6);
				LoadPriority priority2 = (LoadPriority)ToLua.ToObject(L, 7);
				LoadTaskR loadTaskR11 = resourceManager.LoadDataAsync(text, type, func4, timeout5, loadSource5, priority2);
				ToLua.PushObject(L, loadTaskR11);
				result = 1;
			}
			else if (num == 7 && TypeChecker.CheckTypes<Action<object>, float, LoadSource, LoadPriority>(L, 4))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				Type type = ToLua.CheckMonoType(L, 3);
				Action<object> action4 = (Action<object>)ToLua.ToObject(L, 4);
				float timeout6 = (float)LuaDLL.lua_tonumber(L, 5);
				LoadSource loadSource6 = (LoadSource)ToLua.ToObject(L, 6);
				LoadPriority priority3 = (LoadPriority)ToLua.ToObject(L, 7);
				LoadTaskR loadTaskR12 = resourceManager.LoadDataAsync(text, type, action4, timeout6, loadSource6, priority3);
				ToLua.PushObject(L, loadTaskR12);
				result = 1;
			}
			else
			{
				// Reached when the count is outside 3 to 7 or the values from index 4 on fit no
				// listed combination.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadDataAsync");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Returns a Lua boolean from the manager's check on the given path, asking the Auto source
	/// unless a LoadSource is supplied as a third value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FileExists(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				bool value = resourceManager.FileExists(assetPath, LoadSource.Auto);
				LuaDLL.lua_pushboolean(L, value);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 3, typeof(LoadSource));
				bool value2 = resourceManager.FileExists(assetPath, loadSource);
				LuaDLL.lua_pushboolean(L, value2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.FileExists");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Returns the size reported by the manager for the path as a 64-bit integer, with Auto as the
	/// default source.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetFileSize(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				long value = resourceManager.GetFileSize(assetPath, LoadSource.Auto);
				// tolua_pushint64 hands Lua a 64-bit integer, so the long is not converted to a
				// double on the way out.
				LuaDLL.tolua_pushint64(L, value);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 3, typeof(LoadSource));
				long value2 = resourceManager.GetFileSize(assetPath, loadSource);
				LuaDLL.tolua_pushint64(L, value2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.GetFileSize");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Reads the file at the path through the manager and returns its bytes to Lua, with Auto as
	/// the default source.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadData(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				byte[] array = resourceManager.LoadData(assetPath, LoadSource.Auto);
				// Whatever byte array the manager returns is passed to ToLua.Push as-is; this
				// wrapper does no copying or decoding of its own.
				ToLua.Push(L, array);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 3, typeof(LoadSource));
				byte[] array2 = resourceManager.LoadData(assetPath, loadSource);
				ToLua.Push(L, array2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadData");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Returns a file's contents as a Lua string. With 2 values the one-argument overload is used.
	/// With 3 values the chosen source and a null encoding are passed. With 4 values, an Encoding
	/// object from Lua is passed as well.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadText(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				string content = resourceManager.LoadText(assetPath);
				LuaDLL.lua_pushstring(L, content);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 3, typeof(LoadSource));
				// A null encoding is handed to the manager here; how it chooses a decoding in that
				// case is up to LoadText itself.
				string content2 = resourceManager.LoadText(assetPath, loadSource, null);
				LuaDLL.lua_pushstring(L, content2);
				result = 1;
			}
			else if (num == 4)
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string assetPath = ToLua.CheckString(L, 2);
				LoadSource loadSource = (LoadSource)ToLua.CheckObject(L, 3, typeof(LoadSource));
				// The encoding must be a wrapped System.Text.Encoding instance, for example one
				// obtained through a bound Encoding property.
				Encoding encoding = (Encoding)ToLua.CheckObject<Encoding>(L, 4);
				string content3 = resourceManager.LoadText(assetPath, loadSource, encoding);
				LuaDLL.lua_pushstring(L, content3);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadText");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Accepts only 4 values and returns nothing. Index 3 is either a string[] of names or a single
	/// bundle-name string, and index 4 is the callback. The string form accepts only an
	/// Action&lt;Object[]&gt; callback, not a Lua function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int TBLoadPrefab(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The LuaFunction check precedes the Action<Object[]> check, the reverse of
			// LoadPrefab's order for the same types.
			if (num == 4 && TypeChecker.CheckTypes<string[], LuaFunction>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string[] names = ToLua.ToStringArray(L, 3);
				LuaFunction func = ToLua.ToLuaFunction(L, 4);
				resourceManager.TBLoadPrefab(text, names, func);
				result = 0;
			}
			else if (num == 4 && TypeChecker.CheckTypes<string[], Action<Object[]>>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string[] names = ToLua.ToStringArray(L, 3);
				Action<Object[]> action = (Action<Object[]>)ToLua.ToObject(L, 4);
				resourceManager.TBLoadPrefab(text, names, action);
				result = 0;
			}
			else if (num == 4 && TypeChecker.CheckTypes<string, Action<Object[]>>(L, 3))
			{
				LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				string assetBundleName = ToLua.ToString(L, 3);
				Action<Object[]> action2 = (Action<Object[]>)ToLua.ToObject(L, 4);
				resourceManager.TBLoadPrefab(text, assetBundleName, action2);
				result = 0;
			}
			else
			{
				// A 4-value call whose third and fourth values fit none of the three pairs ends
				// here, as does any other count.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.TBLoadPrefab");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Takes exactly one image name after the manager and returns the Sprite the manager produces.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadTexture(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string image = ToLua.CheckString(L, 2);
			Sprite obj = resourceManager.LoadTexture(image);
			// PushSealed skips the runtime type lookup because Sprite is a sealed class, so the
			// pushed wrapper's type is known at compile time.
			ToLua.PushSealed<Sprite>(L, obj);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Requires exactly 4 values: manager, path, a UI Image and a boolean. The manager handles the
	/// Image directly, and nothing is returned to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadPhotoTexture(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string path = ToLua.CheckString(L, 2);
			// The Image must be a UnityEngine.UI.Image; the generic CheckObject raises a Lua error
			// for any other component or nil.
			Image image = (Image)ToLua.CheckObject<Image>(L, 3);
			bool isLocal = LuaDLL.luaL_checkboolean(L, 4);
			resourceManager.LoadPhotoTexture(path, image, isLocal);
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Wraps a static method, so unlike every other callback it has no manager at index 1. The
	/// GameObject comes first and an optional path string second.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadShader(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				GameObject obj = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
				// A 1-value call passes an empty string as the path, leaving the interpretation of
				// an empty path to LoadShader.
				LuaFramework.ResourceManager.LoadShader(obj, string.Empty);
				result = 0;
			}
			else if (num == 2)
			{
				GameObject obj = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
				string path = ToLua.CheckString(L, 2);
				LuaFramework.ResourceManager.LoadShader(obj, path);
				result = 0;
			}
			else
			{
				// Counts other than 1 or 2 are rejected; a colon call from Lua would add a value
				// and could land here.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.ResourceManager.LoadShader");
			}
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Takes exactly a path and returns the byte array that ResourceManager.LoadFromCacheDirect
	/// gives back for it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadFromCacheDirect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.ResourceManager resourceManager = (LuaFramework.ResourceManager)ToLua.CheckObject<LuaFramework.ResourceManager>(L, 1);
			string assetPath = ToLua.CheckString(L, 2);
			byte[] array = resourceManager.LoadFromCacheDirect(assetPath);
			ToLua.Push(L, array);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Serves the __eq metamethod and compares two values as UnityEngine.Object using Unity's
	/// overloaded equality. Under that equality, a destroyed object compares equal to null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject performs no type check, so if either value is a C# object that is not a
			// UnityEngine.Object, the cast throws. The catch below then turns it into a Lua error.
			Object x = (Object)ToLua.ToObject(L, 1);
			Object y = (Object)ToLua.ToObject(L, 2);
			// This is Unity's == operator, not reference equality, because both operands are typed
			// as UnityEngine.Object.
			bool value = x == y;
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Getter for the read-only mono variable; it reads the static member on ResourceManager, so it
	/// needs no instance on the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mono(IntPtr L)
	{
		int result;
		try
		{
			// The value is pushed through ToLua.Push, which wraps it for Lua according to its
			// runtime type.
			ToLua.Push(L, LuaFramework.ResourceManager.mono);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null, string.Empty);
		}
		return result;
	}
}
