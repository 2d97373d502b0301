/*
 * Draws an on-screen debug panel showing the frame time, counts of waiting and loading files,
 * bundle and asset tasks and caches, and two buttons that toggle a detail list or flush the
 * caches. Update samples the smoothed frame time that OnGUI turns into milliseconds and frames per
 * second. With details on, every active or cached asset task is listed with its progress and
 * reference count, followed by its bundle's dependency tree. DrawDependencies and DrawBundle call
 * each other to walk that tree, indenting one tab per level.
 */
using UnityEngine;

public class ResourceView : MonoBehaviour {
    /// <summary>
    /// Smoothed frame duration in seconds, e.g. 0.02 is shown as "20.0 ms (50 fps)".
    /// </summary>
    private float m_DeltaTime = 0.0f;
    private Vector2 m_ScrollPos = Vector2.zero;
    private GUIStyle m_FontStyle = new GUIStyle();
    private bool m_ShowDetail;
    private static string TAB = "\t";

    void Awake() {
        m_FontStyle.normal.textColor = Color.white;
        m_FontStyle.fontSize = 14;
    }

    void Update() {
        m_DeltaTime = Time.smoothDeltaTime;
    }

    void OnGUI() {
        // The panel starts 100 pixels from the left edge and fills the rest of the screen, with a
        // half-transparent black texture behind the text.
        Rect rect = new Rect(100, 0, Screen.width - 100, Screen.height);
        GUI.color = new Color(0, 0, 0, 0.5f);
        GUI.DrawTexture(rect, Texture2D.whiteTexture);
        GUI.color = Color.white;

        GUILayout.BeginArea(rect);
        float msec = m_DeltaTime * 1000.0f;
        float fps = 1.0f / m_DeltaTime;
        GUILayout.Label(string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps));
        GUILayout.Label(string.Format("等待加载文件\t{0}", LoadManager.loadTaskCount));
        GUILayout.Label(string.Format("正在加载文件\t{0}", LoadManager.loadingTaskCount));
        GUILayout.Label(string.Format("加载Bundle\t{0}", BundleManager.taskCount));
        GUILayout.Label(string.Format("缓存Bundle\t{0}", BundleManager.cacheCount));
        GUILayout.Label(string.Format("加载Asset\t\t{0}", AssetManager.taskCount));
        GUILayout.Label(string.Format("缓存Asset\t\t{0}", AssetManager.cacheCount));
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("显示详细信息", GUILayout.Width(100), GUILayout.Height(50))) {
            m_ShowDetail = !m_ShowDetail;
        }
        if (GUILayout.Button("清理资源缓存", GUILayout.Width(100), GUILayout.Height(50))) {
            // The flush button updates the asset cache with true and the bundle cache with false,
            // then forces a garbage collection.
            AssetManager.UpdateCache(true);
            BundleManager.UpdateCache(false);
            System.GC.Collect();
        }
        GUILayout.EndHorizontal();
        if (m_ShowDetail) {
            m_ScrollPos = GUILayout.BeginScrollView(m_ScrollPos);
            foreach (AssetTask task in AssetManager.taskes) {
                GUILayout.Label(string.Format("{0}({1}%)(ref:{2})", task.path, (int)(task.progress * 100), task.refCount));
                BundleTask bundle = task.bundleTask.task as BundleTask;
                // The tree starts from an empty indent; DrawDependencies adds the first tab.
                DrawDependencies(bundle.dependencies, string.Empty);
            }
            foreach (AssetTask task in AssetManager.cache) {
                GUILayout.Label(string.Format("{0}({1}%)(ref:{2})", task.path, (int)(task.progress * 100), task.refCount));
                BundleTask bundle = task.bundleTask.task as BundleTask;
                DrawDependencies(bundle.dependencies, string.Empty);
            }
            GUILayout.EndScrollView();
        }
        GUILayout.EndArea();
    }

    private void DrawBundle(BundleTask task, string tabs) {
        if (task == null) {
            return;
        }
        GUILayout.Label(string.Format("{0}{1}({2}%)(ref:{3})", tabs, task.path, (int)(task.progress * 100), task.refCount));
        DrawDependencies(task.dependencies, tabs);
    }

    private void DrawDependencies(LoadTaskR[] dependencies, string tabs) {
        if (dependencies != null) {
            // Each nesting level adds one tab, so a dependency of a dependency is indented by two
            // tabs.
            tabs += TAB;
            foreach (var item in dependencies) {
                DrawBundle(item.task as BundleTask, tabs);
            }
        }
    }
}
