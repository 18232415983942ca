/*
 * Holds static client settings: a lazily built table of starting versions, a remote version table,
 * a per-platform storage path, a four-slot query string template and fixed channel and ID numbers,
 * plus a lookup of GameConfig entries and the one currently chosen. GameConfig carries one game's
 * connection and display values, renders its packed integer address as dotted text, and writes
 * part of itself out as JSON through MyJson.
 */
using UnityEngine;
using System.Collections.Generic;

public class Config
{
    
    /// <summary>
    /// Built on first read, so each of the five keys starts at whatever Ver_Local holds at that
    /// moment; changing Ver_Local afterwards does not update entries that already exist.
    /// </summary>
    public static Dictionary<string, string> LocalVersion{  //本地起始版本
        get {
            if (localVersion == null)
            {
                localVersion = new Dictionary<string, string>();
                localVersion.Add("hall", Config.Ver_Local);
                localVersion.Add("config", Config.Ver_Local);
                localVersion.Add("guangdmj", Config.Ver_Local);
                localVersion.Add("doudz", Config.Ver_Local);
                localVersion.Add("errmj", Config.Ver_Local);
            }
            return localVersion;
        }
    }
    private static Dictionary<string, string> localVersion = null;

    /// <summary>
    /// Starts empty; nothing in this class fills it.
    /// </summary>
    public static Dictionary<string, string> RemoteVersion = new Dictionary<string, string>();  //远端目前使用版本

    public static string VersionPlayerImg = "1";

    public static string Ver_Local = "1127";
    public static string Ver_None = "1126";
    
    public static readonly bool IsPhoneGame = true;

    public static string GameDataPath
    {
        get
        {
            // Android and the fallback branch build the same path under persistentDataPath; only
            // Windows player and editor use the local application data folder instead. Every
            // result ends with a slash, so callers can append file names directly.
            if (Application.platform == RuntimePlatform.Android) // 判断是否为Android平台
            {
                return string.Format("{0}/jalrevex_game/{1}/", 
                    Application.persistentDataPath,
                    Global_Variable.Apkid);                
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) // 判断是否为Window平台
            {
                return string.Format("{0}/jalrevex_game/{1}/", System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), Global_Variable.Apkid);
            }
            else // 其它平台
            {
                return string.Format("{0}/jalrevex_game/{1}/", Application.persistentDataPath, Global_Variable.Apkid);
            }
        }
    }
    /// <summary>
    /// The placeholders {0} to {3} must be filled by string.Format in that order; fewer arguments
    /// throws a FormatException.
    /// </summary>
    public static string Version_Url = "http://hotupdate.example/pophp/hotver/hot_ver.php?packetid={0}&hottype={1}&version={2}&math={3}";  //获取热更新信息的接口 pophp/hotver/hot_ver.php

    public static sbyte ChongziFlg = 0;
    public static short GameChannel = 50;    //50
    public static short SP = 31;             //31
    public static int HallID = 1;           //大厅ID
    public static int VersionId = 259;     //版本ID （登录成功后打包）
    /// <summary>
    /// Keyed by string; a second Add with the same key throws, while indexer assignment replaces.
    /// </summary>
    public static Dictionary<string, GameConfig> gameDic = new Dictionary<string, GameConfig>();
    public static GameConfig currGameConfig = null;
}

public class GameConfig
{
    public string gameName = string.Empty;
    public int ip;
    public int port;
    public int maxPlayerNum = 4;
    public string gameKey = string.Empty;
    public int gid;//游戏ID
    public int serverID;//房间ID
    public string picName = string.Empty;
    public int currNum = 0;

    /// <summary>
    /// Every field is overwritten here, so the maxPlayerNum default of 4 only survives if the
    /// caller passes 4.
    /// </summary>
    public GameConfig(string gameName, int ip, int port, int maxPlayerNum, string gameKey, int gid, int serverID, string picName,int currNum)
    {
        this.gameName = gameName;
        this.ip = ip;
        this.port = port;
        this.maxPlayerNum = maxPlayerNum;
        this.gameKey = gameKey;
        this.gid = gid;
        this.serverID = serverID;
        this.picName = picName;
        this.currNum = currNum;
    }

    public string[] Convert2IP()
    {
        byte[] tmp = System.BitConverter.GetBytes(ip);
        string res = string.Format("{0}.{1}.{2}.{3}", tmp[0], tmp[1], tmp[2], tmp[3]);
        List<string> strs = new List<string>();
        strs.Add(res);
        return strs.ToArray();
    }

    /// <summary>
    /// Only six fields are written; gid, picName and currNum are not part of the JSON text.
    /// </summary>
    public override string ToString()
    {
        MyJson.JsonNode_Object jo = new MyJson.JsonNode_Object();
        jo["gameName"] = new MyJson.JsonNode_ValueString(gameName);
        jo["ip"] = new MyJson.JsonNode_ValueNumber(ip);
        jo["port"] = new MyJson.JsonNode_ValueNumber(port);
        jo["maxPlayerNum"] = new MyJson.JsonNode_ValueNumber(maxPlayerNum);
        jo["gameKey"] = new MyJson.JsonNode_ValueString(gameKey);
        jo["serverID"] = new MyJson.JsonNode_ValueNumber(serverID);
        return jo.ToString();
    }

}
