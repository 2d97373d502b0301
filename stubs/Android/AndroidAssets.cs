// Stand-in for the Android package-asset reader (AndroidAssets) and UnityEngine.AndroidJavaObject: paths are read
// plainly from the package folder, Application.streamingAssetsPath.
using System.IO;
using UnityEngine;

public static class AndroidAssets
{
    static string Full(string path) => Path.Combine(Application.streamingAssetsPath, path);
    public static bool FileExists(string path) => File.Exists(Full(path));
    public static long GetFileSize(string path) => FileExists(path) ? new FileInfo(Full(path)).Length : 0;
    public static byte[] ReadAllBytes(string path) => FileExists(path) ? File.ReadAllBytes(Full(path)) : null;
}

namespace UnityEngine
{
    public class AndroidJavaObject { }
}
