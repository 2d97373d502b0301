/*
 * Maps AppSetting.platform to a short lowercase platform name, and gives a fixed name for editor
 * use.
 */
using UnityEngine;

namespace Framework.Helper
{
    public static class PlatformHelper
    {
        public static string platformString
        {
            get
            {
                switch (AppSetting.platform)
                {
                    // The editor falls through to the Windows standalone case and shares its "win"
                    // name.
                    case Platform.UNITY_EDITOR:
                    case Platform.UNITY_STANDALONE_WIN:
                        return "win";
                    case Platform.UNITY_ANDROID:
                        return "android";
                    case Platform.UNITY_IPHONE:
                        return "ios";
                    case Platform.UNITY_WEBGL:
                        return "webgl";
                    // Any other platform value yields "unknown".
                    default:
                        return "unknown";
                }
            }
        }

        public static string platformStringInEditor
        {
            get
            {
                // Always "win", whatever the current platform.
                return "win";
            }
        }
    }
}
