/*
 * Holds one entry of the server list and fills it from a parsed JSON object. The constructor reads
 * each field by key and converts numbers with int.Parse. It splits the comma-separated connect and
 * fight address lists, then picks one connect address at random and splits it at the colon into
 * host and port.
 */
using System;
using System.Collections.Generic;

public class Server
{
    public int id;
    public string name;
    public string gameName;
    public string address;
    public int port;
    public int status;
    public string openServiceTime;
    public int isTest;
    public string version;
    public string prompt;

    public string[] gameConnectAddress;
    public string[] fightServers;

    public Server(Dictionary<string, object> data)
    {
        id = int.Parse(data["id"].ToString());
        name = data["name"].ToString();
        gameName = data["gameName"].ToString();
        
        status = int.Parse(data["status"].ToString());
        openServiceTime = data["openServiceTime"].ToString();
        isTest = int.Parse(data["isTest"].ToString());
        version = data["version"].ToString();
        prompt = data["prompt"].ToString();

        gameConnectAddress = data["gameConnectAddress"].ToString().Split(new char[] { ',' });
        fightServers = data["gameOtherAddress"].ToString().Split(new char[] { ',' });
        // With int bounds Random.Range excludes its maximum, so any index can be picked, e.g.
        // "a:1,b:2" gives host a, port 1 or host b, port 2.
        string[] strs = gameConnectAddress[UnityEngine.Random.Range(0, gameConnectAddress.Length)].Split(new char[] { ':' });
        this.address = strs[0];
        this.port = int.Parse(strs[1]);
    }
}
