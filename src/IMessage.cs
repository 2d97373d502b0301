/// <summary>
/// 消息: the name it is sent under, its body and an optional type.
/// </summary>
public interface IMessage
{
    string Name { get; }
    object Body { get; set; }
    string Type { get; set; }
}
