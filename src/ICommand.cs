/// <summary>
/// A command registered by name on the Facade; a new instance runs each message sent under that name.
/// </summary>
public interface ICommand
{
    void Execute(IMessage message);
}
