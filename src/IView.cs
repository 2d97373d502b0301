/// <summary>
/// An empty interface with no members, usable only as a marker type.
/// </summary>
public interface IView
{
}
