/// <summary>
/// Holds process-wide static version state: a dotted base version string plus local and online
/// patch numbers, which VersionManager compares and overwrites during an update. versionNative
/// joins a prefix, localVersion and localPatch; the two number properties return empty strings.
/// </summary>
public class VersionInfo {
    public static bool externalPackage;
    public static int localPatch = 101;
    public static int onlinePatch = 101;
    public  static string localVersion = "1.1.1";

    /// <summary>
    /// 版本
    /// </summary>
    public static string versionNative {
        get {
            return "当前版本:" + localVersion + "." + localPatch;
        }
    }

    /// <summary>
    /// 服务端版本号
    /// </summary>
    public static string versionNativeNum {
        get {
            return string.Empty;
        }
    }

    /// <summary>
    /// 客户端版本号
    /// </summary>
    public static string versionClientNum {
        get {
            return string.Empty;
        }
    }
    public static string ver;
}
