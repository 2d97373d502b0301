using UnityEngine;
using LuaInterface;
namespace LuaFramework {
    /// <summary>
    /// 唯一回调，消息动作派发
    /// </summary>
    public class ListBehaviour : View {
        public LuaFunction luafunc = null;
        protected void Awake() {
        }
        protected void Start() {
        }

        /// <summary>
        /// Replaces and disposes any earlier function; only one callback is held.
        /// </summary>
        public void AddCallBackFunc(LuaFunction func) {
            if (luafunc != null) {
                luafunc.Dispose();
            }
            luafunc = func;
        }

        /// <summary>
        /// applicationPause 在应用失去焦点不会被调用，需要切换场景或程序最小化才会调用
        /// </summary>
        private void OnApplicationFocus(bool focus) {
            if (luafunc!=null) {

                // Passes true on gaining focus and false on losing it.
                luafunc.Call(focus);          
            }
        }

        /// <summary>
        /// Disposes the held Lua reference together with this object.
        /// </summary>
        protected void OnDestroy() {
            if (luafunc != null) {
                luafunc.Dispose();
                luafunc = null;
            }
        }
    }
}
