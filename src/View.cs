using UnityEngine;

/// <summary>
/// 视图模块
/// </summary>
public class View : Base, IView
{
    public View()
    {
    }

    /// <summary>
    /// 消息处理
    /// </summary>
    public virtual void OnMessage(IMessage message)
    {
    }
}
