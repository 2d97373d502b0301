namespace LuaFramework
{
    /// <summary>
    /// The panels' manager as Lua gets it (LuaHelper.GetPanelManager).
    /// </summary>
    public class PanelManager : Manager
    {
    }
}
