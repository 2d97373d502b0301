using UnityEngine;

namespace Framework
{
    public enum Platform
    {
        UNITY_EDITOR,
        UNITY_STANDALONE_WIN,
        UNITY_ANDROID,
        UNITY_IPHONE,
        UNITY_WEBGL,
    }

    /// <summary>
    /// The running platform (settable) and the root of the platform asset-bundle folders.
    /// </summary>
    public static class AppSetting
    {
        public static Platform platform = Platform.UNITY_STANDALONE_WIN;

        public static bool isEditor
        {
            get { return platform == Platform.UNITY_EDITOR; }
        }

        public static string rootPath
        {
            get { return Application.streamingAssetsPath; }
        }
    }
}
