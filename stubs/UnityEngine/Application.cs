// Stand-in for UnityEngine's Application, Debug, PlayerPrefs, Screen, Input, Camera, Resources and Gizmos (plain
// engine, no renderer): folders set by the host, the network reachable over a local network, the log on the console,
// PlayerPrefs in a file under persistentDataPath, input fed by the host, a camera whose screen and world points are
// the same, Resources.Load reading the Resources folder under dataPath through the bundles' asset reader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        static string Here(string sub) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sub);
        /// <summary>
        /// These paths can be set here, unlike Unity's read-only ones, and default to folders under
        /// the program's base directory.
        /// </summary>
        public static string dataPath { get; set; } = Here("Data");
        public static string streamingAssetsPath { get; set; } = Here("StreamingAssets");
        public static string persistentDataPath { get; set; } = Here("Persistent");
        public static string temporaryCachePath { get; set; } = Here("Cache");
        /// <summary>
        /// Fixed at local network; Unity reports the device's actual state.
        /// </summary>
        public static NetworkReachability internetReachability { get; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == File) return values;
                loadedFrom = File;
                values = new Dictionary<string, string>();
                if (System.IO.File.Exists(loadedFrom))
                    foreach (var line in System.IO.File.ReadAllLines(loadedFrom))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unesc(line.Substring(0, tab))] = Unesc(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        /// <summary>
        /// Each set rewrites the whole file at once, where Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string key, string value) { lock (gate) { Values[key] = value; Save(); } }
        static string Get(string key) { lock (gate) return Values.TryGetValue(key, out var v) ? v : null; }
        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(Get(key), out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void Save()
        {
            lock (gate)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(File));
                System.IO.File.WriteAllLines(File, Values.Select(p => Esc(p.Key) + "\t" + Esc(p.Value)));
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size; Unity reports the real screen or window.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static readonly int[] down = { -1, -1, -1 }, up = { -1, -1, -1 };
        public static Vector3 mousePosition { get; set; }
        public static void SetMouseButton(int button, bool pressed) => (pressed ? down : up)[button] = Time.frameCount + 1;
        public static bool GetMouseButtonDown(int button) => down[button] == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => up[button] == Time.frameCount;
        /// <summary>
        /// Made from mouse button 0 only: Began or Ended on the frame the button changes, never
        /// Moved or Stationary; Unity lists only real touches here.
        /// </summary>
        public static Touch[] touches =>
            GetMouseButtonDown(0) ? new[] { new Touch { phase = TouchPhase.Began, position = mousePosition } } :
            GetMouseButtonUp(0) ? new[] { new Touch { phase = TouchPhase.Ended, position = mousePosition } } : new Touch[0];
    }

    public class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);
        public int cullingMask { get; set; } = -1;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        /// <summary>
        /// Returns the point unchanged; Unity projects it through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            var data = file == null ? null : File.ReadAllBytes(file);
            var kind = file == null ? null : Assets.Kind(file, data, typeof(T));
            // A new object comes back on each call, where Unity returns the same loaded asset.
            return kind == null ? null : (T)Assets.Make(file, data, kind, null);
        }
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
