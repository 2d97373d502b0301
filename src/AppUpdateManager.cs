/*
 * Runs the version check and the download of either a patch or a full package, keeping all state
 * in static fields. UpdateTestVersion fetches WEB_URL and stores the package and patch locations.
 * The size and storage callbacks then choose between patch and package through updateType and
 * report through onMessage. DownloadFile starts a background thread that resumes from the existing
 * file length using HTTP range requests. The thread only posts results through OnThreadMessage,
 * and Update, called from the main thread, forwards them to onMessage and rechecks the network.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using LuaFramework;
using MiniJSON;
using UnityEngine;

public class AppUpdateManager
{
    public const string TEST_WEB_URL = "https://portal.example/public/findConfigTableRecordByVersion.action";

    public static string WEB_URL = "https://portal.example/public/checkVersion.action";

    /// <summary>
    /// Codes passed to onMessage; codes from the download thread reach listeners only through
    /// Update, which delivers the latest one posted since the previous frame.
    /// </summary>
    public enum Message
    {
        None,
        NoPatch,
        CheckVersion,
        CheckVersionFailed,
        GetSdCardInfoFailed,
        GetPatchSize,
        GetApkSize,
        ApkSizeError,
        NotEnoughSorageAvailable,
        Download,
        DownloadUseMobileData,
        DownloadUseWifi,
        DownloadFinish,
        DownloadFailed,
        HotfixFailed
    }

    /// <summary>
    /// Compared with availableSize to decide on NotEnoughSorageAvailable.
    /// </summary>
    public static double loadFileSize;

    private static string sdcardPath;

    public static double availableSize;

    private static string newApkUrl;

    private static string newApkName;

    private static string versionMd5;

    private static string patchUrl;

    private static string patchName;

    private static string loadUrl;

    private static string savePath;

    /// <summary>
    /// 0 selects the patch (patchUrl, patchName) and 1 the package (newApkUrl, newApkName);
    /// DownloadPatch and DownloadApk set it, and DownloadFile and GetLoadFileSizeCallback read it.
    /// </summary>
    private static int updateType;

    /// <summary>
    /// Expected byte count of the file; Download reads until the file length reaches it, and a size
    /// under 1000 is treated as wrong.
    /// </summary>
    public static long totalDownloadSize;

    public static bool useMobileData = false;

    public static bool downloading = false;

    /// <summary>
    /// Written by CheckCanDownload on the main thread and read by the download thread, which ends
    /// its current request and makes no new one while this is true.
    /// </summary>
    public static bool pauseDownload = false;

    /// <summary>
    /// Example: with 5, the thread gives up on the sixth consecutive Error result, after five waits
    /// of downloadRetryInterval milliseconds.
    /// </summary>
    public static int maxDownloadRetryTime = 5;

    public static int downloadRetryInterval = 2000;

    /// <summary>
    /// Reset to 0 by each successful read, so only consecutive failures count toward the limit.
    /// </summary>
    private static int m_DownloadRetryTime = 0;

    private static object m_ThreadEventLock = new object();

    /// <summary>
    /// Holds a single pending message; a second post before Update runs replaces the first.
    /// </summary>
    private static Message m_ThreadMessage = Message.None;

    /// <summary>
    /// Set true by DownloadFile and false when the thread ends; setting it false from outside makes
    /// Download return Stop before its next read.
    /// </summary>
    public static bool running { get; set; }

    private static Action<Message> onMessage_;

    /// <summary>
    /// Assigning a listener calls AddListeners and assigning null calls RemoveListeners, both
    /// before the handler is stored.
    /// </summary>
    public static Action<Message> onMessage
    {
        set
        {
            if (value != null)
            {
                AddListeners();
            }
            else
            {
                RemoveListeners();
            }
            onMessage_ = value;
        }
        get { return onMessage_; }
    }

    private static void AddListeners()
    {
    }

    private static void RemoveListeners()
    {
    }

    /// <summary>
    /// 获取SD卡路径回调
    /// </summary>
    /// <param name="json"></param>
    private static void FindSdcardPathCallback(Dictionary<string, object> json)
    {
        string returnCode = json["returnCode"].ToString();
        if (returnCode == "success")
        {
            sdcardPath = json["sdcardPath"].ToString();
            // Parsed as an int, so the reported free size must fit in an int.
            availableSize = int.Parse(json["availableSize"].ToString());
        }
        else
        {
            OnMessage(Message.GetSdCardInfoFailed);
        }

        // Runs on both outcomes, so a failed lookup still selects the patch, with sdcardPath left
        // unchanged.
        DownloadPatch();
    }

    private static void GetLoadFileSizeCallback(Dictionary<string, object> json)
    {
        string returnCode = json["returnCode"].ToString();
        if (returnCode == "success")
        {
            totalDownloadSize = int.Parse(json["fileSize"].ToString());
            // A size under 1000 bytes for the patch switches to the full package; the same size
            // for the package is reported as ApkSizeError.
            if (totalDownloadSize < 1000)
            {
                if (updateType == 0)
                {
                    DownloadApk();
                }
                else
                {
                    OnMessage(Message.ApkSizeError);
                }
            }
            else if (!string.IsNullOrEmpty(sdcardPath) && loadFileSize > availableSize)
            {
                // Reached only when FindSdcardPathCallback has set sdcardPath and loadFileSize
                // exceeds the free size.
                OnMessage(Message.NotEnoughSorageAvailable);
            }
            else
            {
                if (updateType == 0)
                {
                    OnMessage(Message.GetPatchSize);
                }
                else
                {
                    OnMessage(Message.GetApkSize);
                }
            }
        }
    }

    private static void HotfixCallback(Dictionary<string, object> json)
    {
        string returnCode = json["returnCode"].ToString();
        if (returnCode == "success")
        {
        }
        else
        {
            // Any result other than success falls back to the full package.
            DownloadApk();
        }
    }

    public static void OnMessage(Message message)
    {
        if (onMessage != null)
        {
            onMessage(message);
        }
    }

    private static void OnThreadMessage(Message e)
    {
        // Shares the lock with Update, so this write and the read-and-clear there do not
        // interleave.
        lock (m_ThreadEventLock)
        {
            m_ThreadMessage = e;
        }
    }

    public static void Update()
    {
        if (onMessage == null)
        {
            return;
        }

        // Rechecked every frame while downloading, so DownloadUseMobileData is sent again on each
        // frame the device stays on carrier data with useMobileData false.
        if (downloading)
        {
            CheckCanDownload();
        }

        if (m_ThreadMessage != Message.None)
        {
            lock (m_ThreadEventLock)
            {
                OnMessage(m_ThreadMessage);
                m_ThreadMessage = Message.None;
            }
        }
    }

    public static IEnumerator UpdateVersion()
    {
        string url = WEB_URL;

        WWW www = new WWW(url);
        yield return www;
    }


    public static IEnumerator UpdateTestVersion()
    {
        string url = WEB_URL;
        Debug.LogError(url);

        WWW www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("Get config url failed1, url:" + url);
            OnMessage(Message.CheckVersionFailed);
            yield break;
        }

        Debug.LogError(www.text);
            Dictionary<string, object> data = Json.Deserialize(www.text) as Dictionary<string, object>;


        // Only status code 200 is handled; any other code sends no message.
        string status = data["statusCode"].ToString();
        if (status == "200")
        {
            // info is split on '|'. An empty first field means no update. Otherwise fields 1 to 5
            // give the package URL, package name, version MD5, patch URL and patch name, so at
            // least six fields are required.
            string[] addInfo = data["info"].ToString().Split('|');
            string isNeedUpdate = addInfo[0];
            if (isNeedUpdate == string.Empty)
            {
                OnMessage(Message.NoPatch);
            }
            else
            {
                // Everything under LoadManager.dataPath is deleted recursively as soon as an
                // update is reported, before anything is downloaded.
                if (Directory.Exists(LoadManager.dataPath))
                {
                    Directory.Delete(LoadManager.dataPath, true);
                }

                newApkUrl = addInfo[1];
                newApkName = addInfo[2];
                versionMd5 = addInfo[3];
                patchUrl = addInfo[4];
                patchName = addInfo[5];
            }
        }
    }


    public static void InstallApkOrPatch()
    {
    }

    public static void DownloadPatch()
    {
        updateType = 0;
    }

    public static void DownloadApk()
    {
        updateType = 1;
    }

    public static void DownloadFile()
    {
        // Falls back to Application.persistentDataPath when no sdcard path is known;
        // Path.GetFileName keeps only the last segment of the name.
        savePath = sdcardPath;
        if (string.IsNullOrEmpty(savePath))
        {
            savePath = Application.persistentDataPath;
        }
        if (updateType == 0)
        {
            loadUrl = patchUrl;
            savePath = savePath + "/" + Path.GetFileName(patchName);
        }
        else
        {
            loadUrl = newApkUrl;
            savePath = savePath + "/" + Path.GetFileName(newApkName);
        }

        Debug.LogError("loadUrl:" + loadUrl);
        Debug.LogError("savePath:" + savePath);
        OnMessage(Message.Download);
        // Runs before the thread starts, so pauseDownload is already true if the device is on
        // carrier data.
        CheckCanDownload();
        running = true;
        Thread t = new Thread(() =>
        {
            downloading = true;
            FileStream fs = null;
            // While pauseDownload is true, no request is made. A Pause result also falls through,
            // and the download is tried again once the pause clears.
            while (true)
            {
                if (!pauseDownload)
                {
                    DownloadResult downloadResult = Download(out fs);
                    if (downloadResult == DownloadResult.Success)
                    {
                        break;
                    }
                    else if (downloadResult == DownloadResult.Stop)
                    {
                        break;
                    }
                    else if (downloadResult == DownloadResult.Error)
                    {
                        if (++m_DownloadRetryTime > maxDownloadRetryTime)
                        {
                            OnThreadMessage(Message.DownloadFailed);
                            break;
                        }
                        Thread.Sleep(downloadRetryInterval);
                    }
                }
            }
            downloading = false;
            // Download leaves fs open only when it returns Success, so DownloadFinish is posted
            // only after a completed download.
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();

                OnThreadMessage(Message.DownloadFinish);
            }
            running = false;
        });
        // A background thread does not keep the process alive when the app exits.
        t.IsBackground = true;
        t.Start();
    }


    public static long currentDownloadSize;
    private enum DownloadResult
    {
        Success,
        Stop,
        Pause,
        Error
    }

    private static int m_DownloadCount = 0;

    /// <summary>
    /// Opens or creates savePath and treats its current length as bytes already downloaded.
    /// Example: with totalDownloadSize 50000 and a 40000-byte file, it seeks to 40000, requests the
    /// range from 40000, and reads min(16384, 10000) bytes at a time until the length reaches
    /// 50000. A file already at full size returns Success without any request.
    /// </summary>
    private static DownloadResult Download(out FileStream fs)
    {
        fs = null;
        try
        {
            fs = new FileStream(savePath, FileMode.OpenOrCreate);
            currentDownloadSize = fs.Length;
            OnThreadMessage(Message.Download);
            if (currentDownloadSize < totalDownloadSize)
            {
                fs.Seek(currentDownloadSize, SeekOrigin.Begin);
                HttpWebRequest request = WebRequest.Create(loadUrl) as HttpWebRequest;
                request.AddRange((int) currentDownloadSize);

                using (Stream ns = request.GetResponse().GetResponseStream())
                {
                    byte[] nbytes = new byte[16 * 1024];

                    while (currentDownloadSize < totalDownloadSize)
                    {
                        // running and pauseDownload are checked before each read, so a stop or a
                        // pause takes effect within one chunk.
                        if (!running)
                        {
                            fs.Close();
                            fs = null;
                            return DownloadResult.Stop;
                        }
                        if (pauseDownload)
                        {
                            fs.Close();
                            fs = null;
                            return DownloadResult.Pause;
                        }
                        int nReadSize = ns.Read(nbytes, 0,
                            Math.Min(nbytes.Length, (int) (totalDownloadSize - currentDownloadSize)));
                        Debug.LogError("download " + nReadSize);
                        if (nReadSize > 0)
                        {
                            // reset
                            m_DownloadCount = 0;
                            fs.Write(nbytes, 0, nReadSize);
                            currentDownloadSize += nReadSize;
                            OnThreadMessage(Message.Download);
                            m_DownloadRetryTime = 0;
                        }
                        else
                        {
                            m_DownloadCount++;
                            // 1200 consecutive empty reads, each followed by a 1 ms sleep, end the
                            // attempt as an Error; any data read resets the count.
                            if (m_DownloadCount == 120 * 10)
                            {
                                m_DownloadCount = 0;
                                fs.Close();
                                fs = null;
                                return DownloadResult.Error;
                            }
                        }
                        Thread.Sleep(1);
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // Any exception, including a failed request or a failed file open, closes the file and
            // counts as one retryable Error.
            Debug.LogError(exception);
            
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
            return DownloadResult.Error;
        }
        return DownloadResult.Success;
    }


    /// <summary>
    /// On carrier data without useMobileData, pauses and sends DownloadUseMobileData; off carrier
    /// data, resumes a paused download and sends DownloadUseWifi.
    /// </summary>
    private static void CheckCanDownload()
    {
        if (useMobileData)
        {
            pauseDownload = false;
        }
        else
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                OnMessage(Message.DownloadUseMobileData);
                pauseDownload = true;
            }
            else if (pauseDownload)
            {
                OnMessage(Message.DownloadUseWifi);
                pauseDownload = false;
            }
        }
    }
}
