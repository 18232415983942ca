using UnityEngine;
using System;

/// <summary>
/// The start scene's MonoBehaviour: it holds the asset manager, reads back the local accounts and
/// loads the config records.
/// </summary>
public class Engine001 : MonoBehaviour
{
    private static Engine001 instance = null;
    public static Engine001 Instance
    {
        get { return instance; }
    }

    public AssetMgrIO assetMgrIO;

    void Awake()
    {
        instance = this;
        assetMgrIO = new AssetMgrIO();
    }

    void Start()
    {
        if (Operate_Text.isFileExist(Global_Variable.AccountPath))
        {
            Global_Variable.account = new AccountList();
            Global_Variable.account.Unserialized(Operate_Text.GetFile(Global_Variable.AccountPath));
        }
        string path = Application.streamingAssetsPath + "/config/";
        Global_Variable.Init_VOB_Config(path, "GameServerOther.json", Global_Variable.gServerOther, null);
        Global_Variable.Init_VOB_Config(path, "LoadingTips.json", Global_Variable.loadingTips, null);
        Global_Variable.Init_VOB_Config(path, "LangPack.json", Global_Variable.langPack, null);
        Global_Variable.Init_VOB_Config(path, "MatchTabInfo.json", Global_Variable.matchTabInfo, null);
        Global_Variable.Init_VOB_Config(path, "Links_List.json", new Links_List(), (list) =>
        {
            Global_Variable.links_list = list as Links_List;
        });
    }

    /// <summary>
    /// Hands on the text of path + filename, or an empty string when the file is missing.
    /// </summary>
    public void LoadConfig(string path, string filename, Action<string> callback)
    {
        callback(Operate_Text.GetFile(path + filename));
    }
}
