/// <summary>
/// Marks the components the Facade keeps by name (AddManager/GetManager).
/// </summary>
public interface IManager
{
}
