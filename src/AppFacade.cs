/*
 * Keeps one lazily created facade, registers the start-up command when the framework initialises,
 * and gives static shortcuts to the game, Lua, resource and sound managers. StartUp dispatches
 * START_UP and then unregisters that command.
 */
using LuaFramework;
using DG.Tweening;

public class AppFacade : Facade
{
    private static AppFacade _instance;
    public  AppFacade()
    {

    }
    public static AppFacade Instance
    {
        get
        {
            // The facade is created on first access. Every static manager property below goes
            // through here, so reading any of them builds the facade.
            if (_instance == null)
            {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }
    protected override void InitFramework()
    { 
        base.InitFramework();
        RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));
    }

    public void StartUp()
    {
        UnityEngine.Debug.LogError("启动框架");
        SendMessageCommand(NotiConst.START_UP,null);
        // The message is sent first, while StartUpCommand is still registered, and the
        // registration is removed right after.
        RemoveMultiCommand(new string[]{NotiConst.START_UP});
    }

    public static GameManager gameManager
    {
        get { return Instance.GetManager<GameManager>(ManagerName.Game); }
    }

    public static LuaManager luaManager
    {
        get { 
            return Instance.GetManager<LuaManager>(ManagerName.Lua); 
        }
    }

    public static ResourceManager resourceManager
    {
        get
        {
            return Instance.GetManager<ResourceManager>(ManagerName.Resource);           
        }
    }

    public static SoundManager soundManager
    {
        get
        {
            return Instance.GetManager<SoundManager>(ManagerName.Sound);
        }
    }
}
