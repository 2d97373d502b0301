/*
 * Queues scene changes and runs them one at a time. AppChangeLevel enqueues a request, and
 * CheckChange, which is also called from Update, starts the next request only while isLoading is
 * false. The main scene, or any scene when LoadManager.loadFromEditor is set, is loaded directly
 * by LoadScene. Other scenes first have their bundle at the request's path loaded through
 * BundleManager.LoadAsync, then go through onLoad and loadIt. Both paths hold activation until
 * Unity reports 0.9 progress, then activate the scene, clear isLoading and invoke the callback.
 * Init must run before the first change, because both coroutines are started on the GameManager it
 * fetches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppSceneManager
{
    public static string Level1 = "main"; //login
    public static string Level2 = "battle"; //battle
    /// <summary>
    /// Created lazily by Instance; the constructor is private, so other code cannot make a second
    /// manager.
    /// </summary>
    private static AppSceneManager g_this = null;

    public string SenceName;

    public bool isLoading;

    public void Init()
    {
        gameManager = AppFacade.Instance.GetManager<GameManager>(ManagerName.Game);
    }

    private AppSceneManager()
    {
        sceneQueue = new Queue<AppScene>();
    }

    public Queue<AppScene> sceneQueue;

    public AssetBundle curScene;

    public static AppSceneManager Instance
    {
        get
        {
            if (g_this == null)
            {
                g_this = new AppSceneManager();
            }
            return g_this;
        }
    }

    public GameManager gameManager;

    /// <summary>
    /// 切场景
    /// </summary>
    /// <param name="nextScene"></param>
    /// <param name="callback"></param>
    /// <param name="path"></param>
    public void AppChangeLevel(string nextScene, Action callback = null, string path = null)
    {
        GameManager.SetLoadingEnable(true);
        AppScene sceneInfo = new AppScene(nextScene, path, callback);
        // Requests are served in the order they were made; a request made during a load waits
        // until Update or a later call finds isLoading false.
        sceneQueue.Enqueue(sceneInfo);
        CheckChange();
    }

    public void Update()
    {
        CheckChange();
    }

    public void CheckChange()
    {
        if (!isLoading && sceneQueue.Count > 0)
        {
            isLoading = true;
            AppScene scene = sceneQueue.Dequeue();
            // Compares with the literal main, not Level1, and the match is case-sensitive.
            if (scene.nextScene == "main" || LoadManager.loadFromEditor)
            {
                gameManager.StartCoroutine(LoadScene(scene));
            }
            else
            {
                onLoad(scene);
            }
        }
    }

    void onLoad(AppScene nextScene)
    {
        // The scene can be loaded by name only after its bundle is in memory, so LoadSceneAsync
        // runs inside the bundle callback.
        BundleManager.LoadAsync(nextScene.path, (ab) =>
        {
            // Stored in the shared op field, which loadIt reads instead of taking it as a
            // parameter.
            op = SceneManager.LoadSceneAsync(nextScene.nextScene);
            gameManager.StartCoroutine(loadIt(nextScene));
        });
    }

    IEnumerator loadIt(AppScene nextScene)
    {
        Debug.Log("Enter");
        int displayProgress = 0;
        int toProgress = 0;
        if (op != null)
        {
            // While activation is held, Unity stops progress at 0.9, which is why the loop waits
            // for 0.9 rather than for isDone.
            op.allowSceneActivation = false;
            while (op.progress < 0.9f)
            {
                // Example: progress 0.45 gives 45, and the inner loop then advances
                // displayProgress by one per frame up to 45.
                toProgress = (int) (op.progress * 100);
                bool isChange = false;
                while (displayProgress < toProgress)
                {
                    isChange = true;
                    ++displayProgress;
                    yield return new WaitForEndOfFrame();
                }
                // If progress has not passed the shown value, still wait one frame so the outer
                // loop does not spin within a single frame.
                if (!isChange)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            // The remaining steps to 100 are taken without yielding, so the count reaches 100
            // within one frame.
            toProgress = 100;
            while (displayProgress < toProgress)
            {
                ++displayProgress;
            }
            yield return new WaitForEndOfFrame();
            op.allowSceneActivation = true;

            while (!op.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            // isLoading is cleared before the callback runs, so a callback that calls
            // AppChangeLevel starts its load at once.
            isLoading = false;
            if (nextScene.callback != null)
            {
                nextScene.callback();
            }
        }
    }

    AsyncOperation op;

    IEnumerator LoadScene(AppScene nextScene)
    {
        int displayProgress = 0;
        int toProgress = 0;
        // Single mode replaces the loaded scenes; this op is local and separate from the op field
        // that loadIt uses.
        AsyncOperation op = SceneManager.LoadSceneAsync(nextScene.nextScene, LoadSceneMode.Single);
        if (op != null)
        {
            op.allowSceneActivation = false;
            while (op.progress < 0.9f)
            {
                toProgress = (int) (op.progress * 100);
                bool isChange = false;
                while (displayProgress < toProgress)
                {
                    isChange = true;
                    ++displayProgress;
                    yield return new WaitForEndOfFrame();
                }
                if (!isChange)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            toProgress = 100;
            while (displayProgress < toProgress)
            {
                ++displayProgress;
            }
            op.allowSceneActivation = true;

            while (!op.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            isLoading = false;
            if (nextScene.callback != null)
            {
                nextScene.callback();
            }
        }
    }

    IEnumerator StartLoad()
    {
        string path = "file://F:\\UnityProject\\FTG\\trunk\\LocalData\\android\\scene\\2.ab";
        WWW www = new WWW(path);
        yield return www;
        if (www.error == null)
        {
            AssetBundle ab = www.assetBundle;
            Debug.Log(ab);
            AsyncOperation asy = SceneManager.LoadSceneAsync("2");
            yield return asy;
        }
        else Debug.LogError(www.error);
    }

    /// <summary>
    /// Counts only waiting requests; the one being loaded has already been dequeued.
    /// </summary>
    public int GetSceneCount()
    {
        return sceneQueue.Count;
    }
}

/// <summary>
/// One queued request: the scene name, the bundle path used only by the bundle path of loading, and
/// the callback run after activation.
/// </summary>
public class AppScene
{
    public Action callback;

    public string nextScene;

    public string path;

    public AppScene(string _nextScene, string _path, Action _callback)
    {
        callback = _callback;
        nextScene = _nextScene;
        path = _path;
    }
}
