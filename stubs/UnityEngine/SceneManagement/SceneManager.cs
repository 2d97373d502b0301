// Stand-in for UnityEngine.SceneManagement (plain engine, no scene files): the host registers each scene as a
// builder (stand-in-only Register); loading one destroys the root objects not kept by DontDestroyOnLoad, then runs it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static void Register(string name, Action build) => scenes[name] = build;
        static bool Known(string name)
        {
            if (name != null && scenes.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }
        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var go in GameObject.Roots) if (!go.keep) Object.DestroyImmediate(go);
            scenes[name]();
        }
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (Known(sceneName)) Engine.Later(0, () => Load(sceneName, mode));
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return null;
            var op = new AsyncOperation();
            Engine.Poll(() =>
            {
                if (op.progress < 0.9f) { op.progress = 0.9f; return false; }
                if (!op.allowSceneActivation) return false;
                Load(sceneName, mode);
                op.Finish();
                return true;
            });
            return op;
        }
    }
}
