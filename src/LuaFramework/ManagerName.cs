/*
 * String keys under which managers are registered with and fetched from AppFacade. StartUpCommand
 * adds GameManager under Game, and AppSceneManager.Init looks it up by the same key, so both sides
 * must use these constants.
 */
namespace LuaFramework
{
    public class ManagerName
    {
        public const string Lua = "LuaManager";
        public const string Game = "GameManager";
        public const string Timer = "TimeManager";
        public const string Sound = "SoundManager";
        public const string Panel = "PanelManager";
        public const string Network = "NetworkManager";
        public const string Resource = "ResourceManager";
        public const string Thread = "ThreadManager";
        public const string ObjectPool = "ObjectPoolManager";
        public const string Ftg = "FtgManager";
        public const string Battle = "BattleManager";
        public const string Socket = "SocketManeger";
        public const string FightServerSocket = "FightServerSocket";
        public const string ShaderManager = "ShaderManager";
        public const string TcpNetWork = "TcpNetWork";
    }
}
