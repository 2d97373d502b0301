namespace LuaFramework
{
    /// <summary>
    /// The timers' manager as Lua gets it (LuaHelper.GetTimerManager).
    /// </summary>
    public class TimerManager : Manager
    {
    }
}
