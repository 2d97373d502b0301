/*
 * Startup command: when Util.CheckEnvironment passes, it registers SocketCommand for
 * DISPATCH_MESSAGE and adds GameManager under the Game key; when the check fails, nothing is
 * registered.
 */
using UnityEngine;
using LuaFramework;

public class StartUpCommand : ControllerCommand
{
    public StartUpCommand()
    {
    }

    public override void Execute(IMessage message)
    {
        Debug.Log("!Util.CheckEnvironment():" + !Util.CheckEnvironment());
        if (!Util.CheckEnvironment())
            return;
        //注册消息类型
        AppFacade.Instance.RegisterCommand(NotiConst.DISPATCH_MESSAGE, typeof(SocketCommand));

        //初始化Manager管理器
        Debug.Log("初始化管理器");
        AppFacade.Instance.AddManager<GameManager>(ManagerName.Game);
    }
}
