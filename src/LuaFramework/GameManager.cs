using Framework.Helper;
using Framework.Message;
using Framework.Net;
using Framework.Request;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Adds the managers, loads the bundle manifest "data", then starts Lua. Each frame it drives the
    /// framework's plain services: scene queue, requests, worker-thread callbacks and timers.
    /// </summary>
    public class GameManager : Manager
    {
        public static bool loadingEnable;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);
            AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);
            AppFacade.Instance.AddManager<SoundManager>(ManagerName.Sound);
            AppFacade.Instance.AddManager<SocketManager>(ManagerName.Socket);
            AppFacade.Instance.AddManager<TcpNetWork>(ManagerName.TcpNetWork);
            AppFacade.Instance.AddManager<TimerManager>(ManagerName.Timer);
            AppFacade.Instance.AddManager<PanelManager>(ManagerName.Panel);
        }

        protected override void Start()
        {
            AppSceneManager.Instance.Init();
            AppFacade.resourceManager.Initialize(LoadManager.DATA, OnResourceInited);
        }

        void OnResourceInited()
        {
            AppFacade.luaManager.InitStart();
        }

        protected override void Update()
        {
            AppSceneManager.Instance.Update();
            RequestManager.instance.Update();
            ThreadManager.Instance.Update();
            Timer.Update(Time.deltaTime);
        }

        /// <summary>
        /// Shows (true) or hides the loading state while a scene changes.
        /// </summary>
        public static void SetLoadingEnable(bool enable)
        {
            loadingEnable = enable;
        }
    }
}
