using System;
using System.IO;
using UnityEngine;

namespace LuaFramework
{
    public static class Util
    {
        /// <summary>
        /// The Lua scripts: lua/ under Application.dataPath.
        /// </summary>
        public static string LuaPath
        {
            get { return Application.dataPath + "/lua"; }
        }

        public static void CallFunction(string funcName, params object[] args)
        {
            LuaManager.CallFunction(funcName, args);
        }

        public static object[] CallFunctionObj(string funcName, params object[] args)
        {
            return LuaManager.CallFunction(funcName, args);
        }

        /// <summary>
        /// Calls module.func in Lua, e.g. a panel's OnClick.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            return LuaManager.CallFunction(module + "." + func, args);
        }

        /// <summary>
        /// The framework can start only with its Lua scripts in place.
        /// </summary>
        public static bool CheckEnvironment()
        {
            if (!Directory.Exists(LuaPath))
            {
                Debug.LogError("Lua scripts not found: " + LuaPath);
                return false;
            }
            return true;
        }

        public static void ClearMemory()
        {
            GC.Collect();
            Resources.UnloadUnusedAssets();
            LuaManager.LuaGC();
        }
    }
}
