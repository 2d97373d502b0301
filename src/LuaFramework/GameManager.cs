using Framework.Helper;
using Framework.Message;
using Framework.Net;
using Framework.Request;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Adds the managers, reads the server config and list, brings the data up to the server's patch, loads the
    /// bundle manifest "data", then starts Lua; a failure on the way goes on offline. Each frame it drives the
    /// framework's plain services: scene queue, requests, updates, worker-thread callbacks and timers.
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
            ServerManager.onMessage = OnServerMessage;
            VersionManager.onMessage = OnVersionMessage;
            StartCoroutine(ServerManager.Instance.GetServerConfig());
            StartCoroutine(ServerManager.Instance.GetServers());
        }

        void OnServerMessage(ServerManager.Message message)
        {
            Debug.Log("ServerManager: " + message);
            if (message == ServerManager.Message.GetConfigSuccess)
            {
                LoadManager.serverUrl = ServerManager.Instance.resPath;
                VersionManager.CheckLocalVersion();
                StartCoroutine(VersionManager.UpdateVersion());
            }
            else if (message == ServerManager.Message.GetConfigFaild)
            {
                StartResources();
            }
        }

        void OnVersionMessage(VersionManager.Message message)
        {
            Debug.Log("VersionManager: " + message);
            switch (message)
            {
                case VersionManager.Message.Finish:
                case VersionManager.Message.CheckVersionFailed:
                case VersionManager.Message.DownloadFailed:
                case VersionManager.Message.UnzipFailed:
                    StartResources();
                    break;
            }
        }

        void StartResources()
        {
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
            VersionManager.Update();
            AppUpdateManager.Update();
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
