public class NotiConst
{
    /// <summary>
    /// 启动Command
    /// </summary>
    public const string START_UP = "StartUp";
    /// <summary>
    /// 分发消息Command
    /// </summary>
    public const string DISPATCH_MESSAGE = "DispatchMessage";
    /// <summary>
    /// 更新消息Command
    /// </summary>
    public const string UPDATE_MESSAGE = "UpdateMessage";
    /// <summary>
    /// 更新解压进度
    /// </summary>
    public const string UPDATE_EXTRACT = "UpdateExtract";
    /// <summary>
    /// 更新下载进度
    /// </summary>
    public const string UPDATE_DOWNLOAD = "UpdateDownload";
    /// <summary>
    /// 更新资源进度
    /// </summary>
    public const string UPDATE_PROGRESS = "UpdateProgress";
}
