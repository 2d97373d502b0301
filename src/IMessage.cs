/// <summary>
/// 消息: its body.
/// </summary>
public interface IMessage
{
    object Body { get; }
}
