/*
 * Runs a hot update: UpdateVersion fetches the server's version info, compares its patch number
 * with VersionInfo.localPatch and picks a patch zip or a full zip whose size comes from the same
 * response. UpdatePackage then downloads that zip on a background thread, resuming from the bytes
 * already on disk and retrying after errors, extracts it into LoadManager.dataPath and records the
 * new patch number in the version file. The worker and the caller share static progress fields and
 * one message slot guarded by a lock; Update must be called repeatedly to forward that slot to
 * onMessage, so only the latest message between two calls is delivered. CheckLocalVersion sets the
 * local patch that UpdateVersion compares against.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using LuaFramework;
using UnityEngine;

// [设计缺陷]
// 因为涉及到“从非热更资源路径读取热更资源”，如果商店更新改变了资源路径结构，那么那部分依赖旧资源路径解压后拷贝到热更资源路径的会出问题
// 所以这个系统更多的仅限于使用资源热加载功能

/// <summary>
/// 更新管理器
/// 
/// 流程：
/// 
/// 1. 先比较版本文件，看是否需要更新，如果有更新，而且网络是非wifi状态，那么弹出提示消息
/// 2. 获取下载文件大小列表，注意list.txt是保存在外层的
/// 3. 开始下载文件到临时文件下
/// 4. 校验临时文件下的zip文件，没有问题的话解压到数据资源文件夹，并删除临时文件下的zip文件
/// </summary>
public class VersionManager {

    #region static var

    public static bool enabled;
    /// <summary>
    /// 本地版本
    /// </summary>
    public static int localVersion = 0;
    /// <summary>
    /// 新版本
    /// </summary>
    public static int newVersion;
    /// <summary>
    /// 平台名
    /// </summary>
    public static string packageName;
    /// <summary>
    /// 总文件大小
    /// </summary>
    public static long totalDownloadSize;
    /// <summary>
    /// 当前下载文件大小
    /// </summary>
    public static long currentDownloadSize;
    /// <summary>
    /// 总解压数量
    /// </summary>
    public static int totalUnzipCount;
    /// <summary>
    /// 当前解压数量
    /// </summary>
    public static int currentUnzipCount;
    /// <summary>
    /// 当前解压文件名
    /// </summary>
    public static string currentUnzipFile;
    /// <summary>
    /// 是否允许使用移动网络获取资源
    /// </summary>
    public static bool useMobileData = false;
    /// <summary>
    /// 是否正在下载
    /// </summary>
    public static bool downloading = false;
    /// <summary>
    /// 是否暂停下载资源
    /// </summary>
    public static bool pauseDownload = false;

    /// <summary>
    /// Holds the local patch number as plain integer text; CheckLocalVersion reads it and a
    /// successful extraction rewrites it.
    /// </summary>
    public const string VERSION_FILE = "version.txt";

    /// <summary>
    /// Parsed by UpdateVersion as "patch|name=size&amp;name=size", with the patch number first and
    /// the package sizes after the bar.
    /// </summary>
    public const string VERSION_INFO_FILE = "versioninfo.txt";

    //===========webserver
    public const string WEB_URL = @"https://portal.game.example";
    public const string GET_CONFIG_TABLE = @"/public/findConfigTableRecordByVersion.action";
    public const string GET_CONFIG_SERVER = @"/server/findServers.action";

    /// <summary>
    /// 消息
    /// </summary>
    public static Action<Message> onMessage;

    /// <summary>
    /// 线程结果
    /// </summary>
    private enum DownloadResult {
        Success,
        Stop,
        Pause,
        Error
    }

    /// <summary>
    /// 消息
    /// </summary>
    public enum Message {
        None,
        CheckVersion,
        CheckVersionFailed,
        Download,
        DownloadUseMobileData,
        DownloadUseWifi,
        DownloadFailed,
        Unzip,
        UnzipFailed,
        Finish
    }

    /// <summary>
    /// Counts consecutive failed attempts only, because any received bytes reset the counter; the
    /// interval is in milliseconds for Thread.Sleep.
    /// </summary>
    public static int maxDownloadRetryTime = 5;
    public static int downloadRetryInterval = 2000;

    #endregion

    #region create var

    private static int m_DownloadRetryTime = 0;
    /// <summary>
    /// One-slot mailbox from the worker thread: a newer message overwrites one that Update has not
    /// yet delivered.
    /// </summary>
    private static object m_ThreadEventLock = new object();
    private static Message m_ThreadMessage = Message.None;
    // 线程
    private static ThreadStart hk;
    /// <summary>
    /// Consecutive zero-byte reads within one Download call; reset whenever bytes arrive.
    /// </summary>
    private static int m_DownloadCount = 0;


    /// <summary>
    /// Set true by UpdatePackage and false when the worker finishes; clearing it from outside makes
    /// Download return Stop and Unzip return false.
    /// </summary>
    public static bool running {
        get;
        set;
    }

    #endregion

    // 获取补丁包名字
    public static string GetPatchFile(string localVersion, string newVersion) {
        return string.Format("{0}to{1}.zip", localVersion, newVersion);
    }

    // 获取完整包名
    public static string GetFullFile(string newVersion) {
        return string.Format("full{0}.zip", newVersion);
    }

    private static void OnMessage(Message message) {
        if (onMessage != null) {
            onMessage(message);
        }
    }

    /// <summary>
    /// Called from the worker thread, which only records the message here; Update delivers it.
    /// </summary>
    private static void OnThreadMessage(Message e) {
        lock (m_ThreadEventLock) {
            m_ThreadMessage = e;
        }
    }

    /// <summary>
    /// Reachability checks and onMessage handlers run on the thread that calls this, which is how
    /// messages posted by the worker reach listeners.
    /// </summary>
    public static void Update() {
        // 更新是否需要wifi
        if (downloading) {
            CheckCanDownload();
        }

        // The unlocked read is only a quick check; the slot is read again and cleared inside the
        // lock, so a message posted in between is still delivered.
        if (m_ThreadMessage != Message.None) {
            lock (m_ThreadEventLock) {
                OnMessage(m_ThreadMessage);
                m_ThreadMessage = Message.None;
            }
        }
    }

    /// <summary>
    /// 更新版本
    /// </summary>
    /// <returns></returns>
    public static IEnumerator UpdateVersion() {
        OnMessage(Message.CheckVersion);

        // 1. 先体检是否有新版本，登录会话时的网络请求回复之前，此步骤会一直阻塞
        LoadTaskR versionStr = LoadManager.LoadAsync<string>(VERSION_INFO_FILE, null, 0, LoadSource.Server, LoadPriority.Normal);
        yield return versionStr;

        if (!string.IsNullOrEmpty(versionStr.error)) {
            Debug.LogError("Get version info failed, server url:" + LoadManager.serverUrl);
            OnMessage(Message.CheckVersionFailed);
            yield break;
        }

        string customText = (string)versionStr.resource;
        string[] items = customText.Split('|');
        VersionInfo.onlinePatch = int.Parse(items[0]);
       
        // 目前应该只有热更新补丁包这一项
        if (VersionInfo.onlinePatch > VersionInfo.localPatch) {
            // 补丁包
            packageName = GetPatchFile(VersionInfo.localVersion + "." + VersionInfo.localPatch, VersionInfo.localVersion + "." + VersionInfo.onlinePatch);

            string[] files = items[1].Split('&');
            // 从资源文件列表中获取补丁资源的大小，如果大小不对，则删除热更路径，并跳转为全更新下载流程
            totalDownloadSize = GetFileSize(files, packageName);
            // A size of zero means no listed name starts with the patch name; if the full package
            // is also absent, Download makes no request and Unzip gets whatever the local file
            // holds.
            if (totalDownloadSize <= 0) {                
                if (Directory.Exists(LoadManager.dataPath)) {
                    Directory.Delete(LoadManager.dataPath, true);
                }

                // 更换为完整包下载流程
                packageName = GetFullFile(VersionInfo.localVersion + "." + VersionInfo.onlinePatch);
                totalDownloadSize = GetFileSize(files, packageName);
            }

            UpdatePackage();
        } else {
            OnMessage(Message.Finish);
        }
    }

    /// <summary>
    /// 获取包的大小
    /// </summary>
    /// <param name="files"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    private static long GetFileSize(string[] files, string name) {
        // Entries are "name=size" and matched by prefix, so the first entry starting with the name
        // wins; "full1.1.1.102.zip=9000" yields 9000, and an entry without "=" throws.
        foreach (var item in files) {
            if (item.StartsWith(name)) {
                return long.Parse(item.Split('=')[1]);
            }
        }
        return 0;
    }

    /// <summary>
    /// 更新包
    /// </summary>
    private static void UpdatePackage() {
        OnMessage(Message.Download);

        // Runs before the worker starts so pauseDownload already reflects the network type on its
        // first iteration.
        CheckCanDownload();

        running = true;
        // 多线程下载，注意，使用多线程不要跨线程操作用unity相关的函数
        Thread thread = new Thread(new ThreadStart(() => {
            downloading = true;
            FileStream fs = null;
            while (true) {
                // A Pause result or a set flag sends the loop back here until CheckCanDownload,
                // called from Update, clears pauseDownload; the next Download reopens the file and
                // resumes from its length.
                if (pauseDownload) {
                    continue;
                }
                // fs stays non-null only on Success; the Stop, Pause and Error paths close and
                // null it, so extraction runs only after a complete download.
                var ret = Download(out fs);
                if (ret == DownloadResult.Success) {
                    break;
                }
                if (ret == DownloadResult.Stop) {
                    break;
                }
                if (ret == DownloadResult.Error) {
                    m_DownloadRetryTime++;
                    // With maxDownloadRetryTime 5, the sixth consecutive error ends the loop and
                    // posts DownloadFailed.
                    if (m_DownloadRetryTime > maxDownloadRetryTime) {
                        OnThreadMessage(Message.DownloadFailed);
                        break;
                    }
                    Thread.Sleep(downloadRetryInterval);
                }
            }
            downloading = false;

            if (fs != null) {
                // Unzip closes fs in its finally block, so the stream is not used after this call.
                if (Unzip(fs)) {
                    string versionFile = LoadManager.GetFullPath(VERSION_FILE, LoadSource.Data);
                    string versionPath = Path.GetDirectoryName(versionFile);
                    if (!Directory.Exists(versionPath)) {
                        Directory.CreateDirectory(versionPath);
                    }
                    VersionInfo.localPatch = VersionInfo.onlinePatch;
                    File.WriteAllText(versionFile, VersionInfo.onlinePatch.ToString());
                    // The zip is removed only after a successful extraction; after a failed one it
                    // stays on disk, and the next Download sees its full length and skips the
                    // transfer.
                    File.Delete(LoadManager.GetFullPath("../" + packageName, LoadSource.Data));
                    OnThreadMessage(Message.Finish);
                }
            }
            // Cleared on every path, including failed downloads and failed extraction, after any
            // Finish message has been posted.
            running = false;
        }));
        // A background thread does not keep the process alive when the application exits.
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// 下载
    /// </summary>
    /// <returns></returns>
    private static DownloadResult Download(out FileStream fs) { // out
        fs = null;
        try {
            if (!Directory.Exists(LoadManager.dataPath)) {
                Directory.CreateDirectory(LoadManager.dataPath);
            }
            string localFile = LoadManager.GetFullPath("../" + packageName, LoadSource.Data);
            string url = LoadManager.GetUrl(packageName, LoadSource.Server);
            // OpenOrCreate keeps bytes from an earlier attempt, so the file length is the resume
            // offset: with 4096 bytes on disk and a total of 10000, the request starts at byte
            // 4096 and reads at most 5904 more.
            fs = new FileStream(localFile, FileMode.OpenOrCreate);
            currentDownloadSize = fs.Length;
            OnThreadMessage(Message.Download);
            if (currentDownloadSize < totalDownloadSize) {
                fs.Seek(currentDownloadSize, SeekOrigin.Begin);
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.AddRange((int)currentDownloadSize);
                using (Stream stream = request.GetResponse().GetResponseStream()) {
                    Byte[] buffer = new byte[16 * 1024];
                    // Each read is capped at the remaining byte count, so the file never grows
                    // past totalDownloadSize even if the server sends more.
                    while (currentDownloadSize < totalDownloadSize) {
                        // Checked between reads, so a stop or pause takes effect within one 16 KB
                        // buffer; nulling fs tells the caller no complete file is available.
                        if (!running) {
                            fs.Close();
                            fs = null;
                            return DownloadResult.Stop;
                        }
                        if (pauseDownload) {
                            fs.Close();
                            fs = null;
                            return DownloadResult.Pause;
                        }
                        int read = stream.Read(buffer, 0, Math.Min(buffer.Length, (int)(totalDownloadSize - currentDownloadSize)));
                        Debug.LogError("download " + read);
                        if (read > 0) {
                            // clear count
                            m_DownloadCount = 0;
                            fs.Write(buffer, 0, read);
                            currentDownloadSize += read;
                            OnThreadMessage(Message.Download);
                            // Any progress resets the error counter as well, so the retry limit
                            // applies only to attempts in a row that fail.
                            m_DownloadRetryTime = 0;
                        } else {
                            // read 0，才是网络文件结尾
                            // 但是！下载大文件读到的经常是0，返回error导致失败
                            m_DownloadCount++;
                            // After 1200 empty reads in a row, each followed by a 1 ms sleep, the
                            // attempt ends as Error; the outer loop waits downloadRetryInterval
                            // and resumes from the file length.
                            if (m_DownloadCount == 20 * 60) {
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
        catch (Exception e) {
            // Network and file errors end up here; bytes already written stay on disk for the next
            // attempt to resume from.
            Debug.LogError(e.ToString());
            if (fs != null) {
                fs.Close();
                fs = null;
            }
            return DownloadResult.Error;
        }
        // Also reached without any request when the local file is already at least
        // totalDownloadSize bytes long.
        return DownloadResult.Success;
    }

    /// <summary>
    /// 检测是否可以进行资源下载
    /// </summary>
    private static void CheckCanDownload() {
        // Permission to use mobile data overrides the reachability check and lifts any pause.
        if (useMobileData) {
            pauseDownload = false;
            return;
        }

        // Because Update calls this every frame while downloading, DownloadUseMobileData is posted
        // repeatedly on a carrier network, while DownloadUseWifi is posted only once, when a pause
        // is lifted.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
            OnMessage(Message.DownloadUseMobileData);
            pauseDownload = true;
        } else if (pauseDownload) {
            OnMessage(Message.DownloadUseWifi);
            pauseDownload = false;
        }
    }

    /// <summary>
    /// 解压
    /// </summary>
    /// <returns></returns>
    private static bool Unzip(Stream fs) {
        try {
            // The stream sits at its end after downloading, so it is rewound before the zip
            // directory is read.
            fs.Seek(0, SeekOrigin.Begin);
            using (ZipFile zip = new ZipFile(fs)) {
                // ZipFile is used only to count entries; extraction streams through ZipInputStream
                // after a second rewind. An empty archive returns true, so the caller still
                // records the new version.
                totalUnzipCount = (int)zip.Count;

                // 如果是空包，则不解压
                if (totalUnzipCount == 0) {
                    return true;
                }

                fs.Seek(0, SeekOrigin.Begin);
                using (ZipInputStream input = new ZipInputStream(fs)) {
                    currentUnzipCount = 0;
                    ZipEntry entry = null;
                    byte[] buffer = new byte[2048];
                    while ((entry = input.GetNextEntry()) != null) {
                        // Stopping mid-extraction leaves the files already written and returns
                        // false without UnzipFailed, so the version file is not updated.
                        if (!running) {
                            return false;
                        }
                        if (string.IsNullOrEmpty(entry.Name)) {
                            continue;
                        }
                        string file = LoadManager.GetFullPath(entry.Name, LoadSource.Data);
                        // Entries that resolve outside the data folder are skipped and not
                        // counted, so currentUnzipCount can end below totalUnzipCount.
                        if (!IsInsideFolder(file, LoadManager.dataPath)) {
                            Debug.LogError("Skip zip entry outside data path: " + entry.Name);
                            continue;
                        }
                        string fileDir = Path.GetDirectoryName(file);
                        Debug.LogError(file);
                        Debug.LogError(fileDir);
                        if (!Directory.Exists(fileDir)) {
                            Directory.CreateDirectory(fileDir);
                        }
                        // File.Create truncates an existing file, so extracted entries replace
                        // older copies in the data folder.
                        using (FileStream fileStream = File.Create(file)) {
                            while (true) {
                                int size = input.Read(buffer, 0, buffer.Length);
                                if (size > 0) {
                                    fileStream.Write(buffer, 0, size);
                                } else {
                                    break;
                                }
                            }
                        }
                        currentUnzipFile = entry.Name;
                        currentUnzipCount++;
                        OnThreadMessage(Message.Unzip);
                    }
                }
            }
        }
        catch (Exception e) {
            Debug.LogError(e.ToString());
            OnThreadMessage(Message.UnzipFailed);
            return false;
        }
        finally {
            // Closes the download stream on every path, including the early return for an empty
            // archive.
            fs.Close();
        }
        return true;
    }

    /// <summary>
    /// 路径是否位于指定目录之下
    /// </summary>
    private static bool IsInsideFolder(string path, string folder) {
        // An empty folder means the current directory; the trailing separator keeps a root "/data"
        // from matching "/data2/x", and the ordinal comparison is case-sensitive.
        string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
            root += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// 是否版本号大于本地版本
    /// </summary>
    /// <param name="packageVersion"></param>
    /// <param name="localVersion"></param>
    /// <returns></returns>
    public static bool IsGreaterThanVersion(string packageVersion, string localVersion) {
        // 安装包版本
        string[] packageVersionArray = packageVersion.Split('.');
        // Both strings need at least three dot-separated integers; extra parts are ignored and
        // fewer throw. "1.2.0" against "1.1.9" is true from the second part alone.
        int packageBigVersion = int.Parse(packageVersionArray[0]);
        int packageSmallVersion = int.Parse(packageVersionArray[1]);
        int packagePatchVersion = int.Parse(packageVersionArray[2]);
        // 本地版本
        string[] localVersionArray = localVersion.Split('.');
        int localBigVersion = int.Parse(localVersionArray[0]);
        int localSmallVersion = int.Parse(localVersionArray[1]);
        int localPatchVersion = int.Parse(localVersionArray[2]);
        if (packageBigVersion > localBigVersion) {
            return true;
        } else if (packageBigVersion == localBigVersion && packageSmallVersion > localSmallVersion) {
            return true;
        } else if (packageBigVersion == localBigVersion && packageSmallVersion == localSmallVersion && packagePatchVersion > localPatchVersion) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查本地缓存下的版本文件，如果没有缓存版本文件，则从包里面读取（只有第一次安装的时候会读安装包里面的版本文件）
    /// </summary>
    public static void CheckLocalVersion() {   // local
        int versionResult = 1;
        string versionText = LoadManager.LoadText(VERSION_FILE, LoadSource.Data);
        if (string.IsNullOrEmpty(versionText)) {
            // The packaged copy is used when the data-folder copy is missing or empty; either text
            // is then parsed into localPatch, so "102" sets it to 102.
            versionText = LoadManager.LoadText(VERSION_FILE, LoadSource.Package);
        } else {
            versionResult = int.Parse(versionText);
        }
        Debug.Log("CheckLocalVersion() versionText =" + versionText);
        VersionInfo.localPatch = int.Parse(versionText);
    }

}
