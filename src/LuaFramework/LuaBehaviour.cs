/*
 * Binds UI button clicks to Lua functions for a view. Each function is kept by its GameObject, so
 * it can be disposed when the click is removed or cleared, or when the view is destroyed. Each
 * click plays the Lua hit sound before it calls the bound function with the clicked object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaFramework {
    public class LuaBehaviour : View {
        private Dictionary<GameObject, LuaFunction> buttons = new Dictionary<GameObject, LuaFunction>();
        private string data=null;

        protected void Awake() {
        }
        protected void Start() {
        }

        protected void OnClick() {
            Util.CallMethod(name, "OnClick");   
        }

        protected void OnClickEvent(GameObject go) {
            Util.CallMethod(name, "OnClick", go);
        }

        public void AddClick(GameObject go, LuaFunction luafunc) {
            if (go == null || luafunc == null) return;
            if (buttons.ContainsKey(go)) {
                Debug.LogWarning("This AddClick has exsit");
                return;
            }
            if (go.GetComponent<UIParam>() == null) {
                go.AddComponent<UIParam>();
            }
            buttons.Add(go, luafunc);
			// The function is looked up at click time, so a removed binding calls nothing. The
			// object needs a Button component.
			go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate()
				{
                    
					LuaFunction luaRef = null;
					if (buttons.TryGetValue(go, out luaRef)) {
                        Util.CallFunction("CSCall_Hit_Sound");
                        luaRef.Call(go);
					}
				});

        }

        public void RemoveClick(GameObject go) {
            if (go == null) return;
            // Removes every listener on the button, not only the one that AddClick added.
            go.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
            LuaFunction luaRef = null;
            if (buttons.TryGetValue(go, out luaRef)) {
                luaRef.Dispose();
                luaRef = null;
                buttons.Remove(go);
            }
        }

        public void ClearClick() {
            foreach (var de in buttons) {
                if (de.Value != null) {
                    // In Unity a destroyed object compares equal to null, so its button is skipped
                    // while its function is still disposed.
                    if(de.Key!=null)
                        de.Key.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                    de.Value.Dispose();
                }
            }
            buttons.Clear();
        }

        /// <summary>
        /// 当前对象销毁时回调
        /// </summary>
        protected void OnDestroy() {
            ClearClick();
            // For example, an object named LoginPanel unloads loginpanel.prefab.
            string preName = this.name.ToLower() + ".prefab";
            ResManager.UnloadAsset(preName);
        }
    }
}
