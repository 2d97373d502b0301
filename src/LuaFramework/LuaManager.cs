using LuaInterface;

namespace LuaFramework
{
    /// <summary>
    /// Owns the LuaState: bound wraps and delegates, search path lua/ (Util.LuaPath). InitStart runs
    /// Main.lua and its Main().
    /// </summary>
    public class LuaManager : Manager
    {
        private static LuaState lua;

        void Awake()
        {
            lua = new LuaState();
            LuaBinder.Bind(lua);
            DelegateFactory.Init();
            lua.Start();
            lua.AddSearchPath(Util.LuaPath);
        }

        public void InitStart()
        {
            lua.DoFile("Main");
            CallFunction("Main");
        }

        /// <summary>
        /// Calls the global (dotted) Lua function funcName now and gives its results; null when it is missing.
        /// </summary>
        public static object[] CallFunction(string funcName, params object[] args)
        {
            LuaFunction func = lua == null ? null : lua.GetFunction(funcName);
            if (func == null)
            {
                return null;
            }
            object[] results = func.LazyCall(args ?? new object[0]);
            func.Dispose();
            return results;
        }

        public static void LuaGC()
        {
            if (lua != null)
            {
                lua.Collect();
            }
        }

        void OnDestroy()
        {
            if (lua != null)
            {
                lua.Dispose();
                lua = null;
            }
        }
    }
}
