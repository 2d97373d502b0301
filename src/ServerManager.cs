/*
 * Fetches a server configuration and a server list as JSON over HTTP in coroutines, and reports
 * each outcome through the static onMessage callback. Both requests treat a transport error or
 * status code "300" as failure and store a text in faildMessage. Only status "200" fills the
 * version fields or rebuilds the servers list. The selection methods index into that list and fall
 * back to its first entry when an id is not found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class ServerManager
{
    public enum Message
    {
        None,
        GetServers,
        GetServersFaild,
        GetServersSuccess,
        NoServer,
        GetConfigFaild,
        GetConfigSuccess,
    }
    public static string CONFIG_WEB_URL = "http://203.0.113.10:9092/ServerConfig.txt";
    public static string WEB_URL = "http://game-server.example/download/Common.xml";
    public static readonly ServerManager Instance = new ServerManager();

    /// <summary>
    /// One static listener slot shared by all instances; assigning it with = replaces any earlier
    /// handler.
    /// </summary>
    public static Action<ServerManager.Message> onMessage;

    public string serverVersion;
    public string resVersion;
    public string resPath;
    public string clientConfig;
    public string faildMessage;
    public List<Server> servers = new List<Server>();
    /// <summary>
    /// Index into servers set by SelectServerByID; it starts at 0.
    /// </summary>
    private int currentIndex;

    public ServerManager()
    {

    }

    public bool CurrentServerIsClosed()
    {
        return false;
    }

    /// <summary>
    /// Must run as a coroutine, e.g. through StartCoroutine, because it yields on the WWW request.
    /// A status code other than "300" or "200" ends the routine without sending any message.
    /// </summary>
    public IEnumerator GetServerConfig()
    {
        WWW www = new WWW(CONFIG_WEB_URL);
        Debug.LogError(CONFIG_WEB_URL);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            faildMessage = "获取服务器配置信息失败";
            OnMessage(ServerManager.Message.GetConfigFaild);
            yield break;
        }
        Debug.LogError(www.text);
        Dictionary<string, object> data = Json.Deserialize(www.text) as Dictionary<string, object>;
        string status = data["statusCode"].ToString();
        if (status == "300")
        {
            faildMessage = data["message"].ToString();
            OnMessage(ServerManager.Message.GetConfigFaild);
            yield break;
        }
        if (status == "200")
        {
            serverVersion = data["appVersion"].ToString();
            resVersion = data["resVersion"].ToString();
            resPath = data["resPath"].ToString();

            OnMessage(ServerManager.Message.GetConfigSuccess);
        }

    }

    private static void OnMessage(ServerManager.Message message)
    {
        if (onMessage != null)
        {
            onMessage(message);
        }
    }
    public IEnumerator GetServers()
    {
        WWW www = new WWW(WEB_URL);
        Debug.LogError(WEB_URL);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            faildMessage = "无法连接服务器";
            OnMessage(ServerManager.Message.GetServersFaild);
            yield break;
        }
        Debug.LogError(www.text);
        Dictionary<string, object> data = Json.Deserialize(www.text) as Dictionary<string, object>;
        string status = data["statusCode"].ToString();
        if (status == "300")
        {
            faildMessage = data["message"].ToString();
            OnMessage(ServerManager.Message.GetServersFaild);
            yield break;
        }
        if (status == "200")
        {
            clientConfig = data["versionConfig"].ToString();
            // The list is cleared before parsing, so an empty result leaves servers empty and
            // raises NoServer. Each entry becomes a Server, which picks its own random address.
            servers.Clear();
            List<object> results = data["result"] as List<object>;
            if (results.Count == 0)
            {
                OnMessage(Message.NoServer);
                yield break;
            }
            for (int i = 0; i < results.Count; i++)
            {

                Server server = new Server(results[i] as Dictionary<string, object>);
                servers.Add(server);
            }
            OnMessage(Message.GetServersSuccess);
        }
    }

    /// <summary>
    /// An unknown id selects index 0 without any notice.
    /// </summary>
    public void SelectServerByID(int id)
    {
        for (int i = 0; i < servers.Count; i++)
        {
            if (servers[i].id == id)
            {
                currentIndex = i;
                return;
            }
        }
        currentIndex = 0;
    }

    public Server GetSelectedServer()
    {
        // currentIndex is used unchecked, so this throws while servers is empty.
        return servers[currentIndex];
    }

    /// <summary>
    /// Returns the first server, not null, for an unknown id; with an empty list that access
    /// throws.
    /// </summary>
    public Server GetServerByServerID(int id)
    {
        for (int i = 0; i < servers.Count; i++)
        {
            if (servers[i].id == id)
            {
                return servers[i];
            }
        }
        return servers[0];
    }
}
