/*
 * Forwards messages unchanged to Unity's Debug.Log and Debug.LogError.
 */
namespace Framework.Logger
{
    public static class Debugger
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
