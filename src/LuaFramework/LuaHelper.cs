/*
 * Static helpers that Lua calls. The getters that use GetManager return null when nothing of the
 * asked type is kept under that ManagerName.
 */
using System;
using Framework.Net;
using LuaInterface;

namespace LuaFramework
{
    /// <summary>
    /// Lua's access to types and managers, and calls back into Lua with data.
    /// </summary>
    public static class LuaHelper
    {
        public static Type GetType(string classname)
        {
            // Without an assembly-qualified name, Type.GetType looks only in the calling assembly
            // and mscorlib, so every loaded assembly is tried next. The first match is kept, and
            // null comes back if no assembly has the name.
            Type t = Type.GetType(classname);
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = t ?? a.GetType(classname);
            }
            return t;
        }

        public static PanelManager GetPanelManager()
        {
            return AppFacade.Instance.GetManager<PanelManager>(ManagerName.Panel);
        }

        public static ResourceManager GetResManager()
        {
            return AppFacade.resourceManager;
        }

        public static SoundManager GetSoundManager()
        {
            return AppFacade.soundManager;
        }

        public static GameManager GetGameManager()
        {
            return AppFacade.gameManager;
        }

        public static SocketManager GetSocketManager()
        {
            return AppFacade.Instance.GetManager<SocketManager>(ManagerName.Socket);
        }

        public static TcpNetWork GetTcpNetWorkManager()
        {
            return AppFacade.Instance.GetManager<TcpNetWork>(ManagerName.TcpNetWork);
        }

        public static TimerManager GetTimerManager()
        {
            return AppFacade.Instance.GetManager<TimerManager>(ManagerName.Timer);
        }

        /// <summary>
        /// The pool of the battle's object factory.
        /// </summary>
        public static ObjectPoolManager GetPoolManager()
        {
            // Reads the pool through the battle singleton's factory, so it needs
            // BattleControl.Instance and its objFactory set.
            return BattleControl.Instance.objFactory.PoolManager;
        }

        public static void OnCallLuaFunc(LuaByteBuffer data, LuaFunction func)
        {
            // A null function is skipped; otherwise data goes as its only argument.
            if (func != null)
            {
                func.Call(data);
            }
        }

        /// <summary>
        /// Same as OnCallLuaFunc, but passes a JSON string.
        /// </summary>
        public static void OnJsonCallFunc(string data, LuaFunction func)
        {
            if (func != null)
            {
                func.Call(data);
            }
        }
    }
}
