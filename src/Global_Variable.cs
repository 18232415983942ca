/*
 * Keeps client-wide state in static fields of Global_Variable: login status, the local account
 * list and current account, link lists, config, language and match data, and nickname and prop
 * caches. Each notification is a static event paired with an On... method that raises it only when
 * a handler is attached. Helpers convert IPs, round floats, shorten large counts, turn Unix
 * seconds into local DateTime and build per-platform storage paths. UserAccountSys sends numbered
 * account requests through HttpManager using Global_Variable.links_list.HttpUrl, and each
 * CallBack_ method reports status, an action code and result strings through event_useraccount.
 * The VoBase subclasses convert between their fields and MyJson nodes. They write null nodes for
 * absent arrays, and they leave a field untouched when its key is missing or null.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using DG.Tweening;


/// <summary>
/// Every member is static, so this state is shared by all callers for the life of the process, and
/// nothing in this class resets it between logins or matches.
/// </summary>
public class Global_Variable
{
    /// <summary>
    /// 系统状态
    /// </summary>
    public static SYSTEMSTATUS sys_status = SYSTEMSTATUS.NOLOGINROLE;
    /// <summary>
    /// 本地帐号信息
    /// </summary>
    public static AccountList account = null;
    /// <summary>
    /// 当前登陆手机帐号
    /// </summary>
    public static Account curr_Account = null;
    /// <summary>
    /// Both flags stay false until CallBack_InitAccountSys gets a reply with status 0. It then sets
    /// each flag by comparing the reply's tel or card value with 1.
    /// </summary>
    public static bool curr_account_isTel = false;
    public static bool curr_account_isCard = false;
    /// <summary>
    /// 当前日期时间
    /// </summary>
    static DateTime currDateTime = new DateTime();
    /// <summary>
    /// 游戏类型
    /// </summary>
    public static int GameArea = 1;
    /// <summary>
    /// apkid
    /// </summary>
    public static string Apkid = "131";
    /// <summary>
    /// 游戏对应的大厅格子游戏id
    /// </summary>
    public static string Gameid = "0";
    /// <summary>
    /// CS
    /// </summary>
    public static string GameSP = "31";
    public static string Gameqd = "50";
    public static int lqd = 1;
    /// <summary>
    /// Backing value for the Token property; it stays 0 until something assigns Token.
    /// </summary>
    static System.UInt64 token = 0;
    /// <summary>
    /// Every UserAccountSys request reads HttpUrl from this object, so it must be loaded before any
    /// account call is made, or that call throws a NullReferenceException.
    /// </summary>
    public static Links_List links_list = null;
    public static GameServerOther gServerOther = new GameServerOther();//配置信息
    /// <summary>
    /// 加载条的等待信息
    /// </summary>
    public static LoadingTips loadingTips = new LoadingTips();
    /// <summary>
    /// 多语言
    /// </summary>
    public static LangPack langPack = new LangPack();//多语言
    /// <summary>
    /// 比赛场详情
    /// </summary>
    public static MatchTabInfo matchTabInfo = new MatchTabInfo();//比赛列表
    public static DateTime OrigTime = new DateTime(1970, 1, 1, 8, 0, 0);
    /// <summary>
    /// A value of 0 means no server time has been set yet; the Time_Server getter then fills it
    /// once from the device clock.
    /// </summary>
    static int servetTime = 0;//服务器时间
    public static bool DownloadPay = false;

    public static bool isLoginGame = false;//是否开始游戏，不管是不是匹配，包括比赛、随机等

    public static bool isInDesk = false;//遇到特殊情况是否到桌子了
    public static Dictionary<string, string> haveLoadGame = new Dictionary<string, string>();
    /// <summary>
    /// 存整天的一些信息，用Http拿回来的数据会存在这里，换桌子清掉，如果不一样就发送请求
    /// </summary>
    public static Dictionary<string, string> DicSaveCommJson = new Dictionary<string, string>();
    /// <summary>
    /// Stays null until CurrMatchInfo is read or assigned; the getter creates a MatchInfo on
    /// demand.
    /// </summary>
    static MatchInfo currMatchInfo = null;
    /// <summary>
    /// Maps a user id to a nickname. SaveNickName writes it, GetNickName reads it, and
    /// onHttpGetNick passes the whole dictionary to its handlers.
    /// </summary>
    public static Dictionary<string, string> userNickDic = new Dictionary<string, string>();
    /// <summary>
    /// Prop cache keyed by the index passed to SavePropItem and read back by GetPropItemByIndex.
    /// </summary>
    public static Dictionary<int, PropItem> propItemDic = new Dictionary<int, PropItem>();
    #region 比赛场对局结束后回调(如果多个界面没有关闭会有问题,现在需要自行调用sterMatchClear)
    /// <summary>
    /// Each event here is raised only by its matching On... method below. Because the events are
    /// static, an attached handler keeps its target object reachable until it is removed with -=.
    /// </summary>
    public static event Event_HttpGetPlayerData event_HttpGetPlayerData;
    public static event Event_HttpGetUserNick event_HttpGetUserNick;
    public static event Event_UpdatePlayerInfo event_PlayerInfoReady;//更新用户状态
    public static event Event_UpdatePlayerInfo event_UpdatePlayerInfo;//更新用户状态
    public static event Event_UpdatePlayerInfo event_PlayerInfoReconnect;//更新用户状态重连
    public static event Event_UpdatePlayerInfo event_UpdatePlayerRank;//更新用户玩家排名
    public static event Event_UpdatePlayerInfo event_UpdatePlayerRankInGame;//更新用户玩家排名，游戏内部
    public static event Event_UpdatePlayerInfo event_UpdatePlayerCrit;//更新用户玩家能量
    public static event Event_ShowRole event_ShowRole;//更新主界面
    public static event Event_ShowPrzieUI event_ShowPrzieUI;//更新奖品界面
    public static event Event_MatchOver event_MatchOver;//游戏结束
    public static event Event_QuitDesk event_RequertQuitDesk;//游戏请求退出桌子
    public static event Event_QuitDesk event_ConfirmQuitDesk;//游戏确认退出桌子
    public static event Event_Common event_MatcToRole;//返回角色界面但不要游戏结束的旋转
    public static event Event_UsePropItem event_usePropItem;//使用道具，扣除数量


    public static event Event_Common event_SendMsg_4_1;//3.2分帧请求

    #region 物品相关
    /// <summary>
    /// 收到0xbfff卸载资源的通知
    /// </summary>
    public static event Event_Common event_OnUnLoadGame;//收到0xbfff卸载资源的通知
    /// <summary>
    /// 房主退出 
    /// </summary>
    public static event Event_Common event_OnBFHostQuit;//房主退出 
    /// <summary>
    /// 被某玩家踢出 
    /// </summary>
    public static event Event_BFKick event_OnBFKick;//<uid deskId siteid uindex>被某玩家踢出 
    public static event Event_Common event_OnKickedByBFHost;//被房主踢出 
    public static event Event_CheckBFItemInfo event_OnCheckBFItemInfo;
    #endregion

    public static event Event_CommonString event_OnReconncetMatchInfo;//比赛重连
    public static event Event_Common event_OnReconncetOver;//重连应答结束
    public static event Event_Common event_OnGameReconnectOK;//重连成功
    public static event Event_Common event_OnRequestRank;//忘房间发送包比比赛到结束添加一个身份验证
    public static event Event_Common event_OnChangeDesk;//换桌
    public static event Event_Common event_OnResetThrowItem;
    public static event Event_Common event_OnGetRankList;//请求到排行榜列表
    public static event Event_QuitDesk event_OnGetNewbieProgress;//获取用户新手进度

    public static event Event_CommonJson event_OnCommonJson;//这个是通过http发送过来的 最终传到client 的通过 0xc004发送给服务器的int type 与 string json好像
    #endregion

    /// <summary>
    /// Scans the list in order and returns the first entry whose uname is equal under ordinal,
    /// case-sensitive string comparison. Returns null when no account list is loaded or nothing
    /// matches.
    /// </summary>
    public static Account GetAccountByUname(string uname)
    {
        if (account != null)
        {
            for (int i = 0; i < account.accountlist.Count; i++)
            {
                if (account.accountlist[i].uname == uname)
                {
                    return account.accountlist[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Uses the same scan as GetAccountByUname but returns the first entry whose lqd field equals
    /// 1. Returns null when the list is absent or has no such entry.
    /// </summary>
    public static Account GetGuestAccount()
    {

        if (account != null)
        {
            for (int i = 0; i < account.accountlist.Count; i++)
            {
                if (account.accountlist[i].lqd == 1)
                {
                    return account.accountlist[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 登陆帐号属性
    /// </summary>
    public static Account Curr_Account
    {
        // Plain wrapper over curr_Account; setting it changes neither the account list nor the
        // isTel and isCard flags.
        set { curr_Account = value; }
        get { return curr_Account; }
    }
    /// <summary>
    /// 当前设备识别码
    /// </summary>
    public static string UUID
    {
        get
        {
            // Uses the stored onlystr when it is non-empty. Otherwise, including when no account
            // list is loaded, it falls back to Unity's SystemInfo.deviceUniqueIdentifier.
            return account == null || account.onlystr == null || account.onlystr == string.Empty ? SystemInfo.deviceUniqueIdentifier : account.onlystr;
        }
    }

    public static int Mach
    {
        get
        {
            // The macOS editor reports 8; every other platform reports the integer value of its
            // RuntimePlatform enum member.
            if (Application.platform == RuntimePlatform.OSXEditor)
                return 8;
            return (int)Application.platform;
        }
    }
    public static string IntToIp(long ipInt)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append((ipInt >> 24) & 0xFF).Append(".");
        sb.Append((ipInt >> 16) & 0xFF).Append(".");
        sb.Append((ipInt >> 8) & 0xFF).Append(".");
        sb.Append(ipInt & 0xFF);
        return sb.ToString();
    }
    /// <summary>
    /// 四舍五入
    /// </summary>
    /// <returns></returns>
    public static float SuperRound(float org, int dec)
    {
        // Converting to decimal lets Math.Round use MidpointRounding.AwayFromZero, so 2.25f
        // rounded to one place gives 2.3 rather than the default banker's 2.2. A decimal built
        // from a float keeps at most about seven significant digits.
        decimal deci = new decimal(org);
        return (float)Math.Round(deci, dec, MidpointRounding.AwayFromZero);
    }
    /// <summary>
    /// 万、亿转换
    /// </summary>
    public static string Int2Str(long val)
    {
        // Values of 100,000,000 or more are divided by 10^8, rounded to one decimal and followed
        // by the TipsRole(38) text. For example, 250000000 becomes "2.5" plus that text.
        if (val >= 100000000L)
            return SuperRound(val / (100000000f), 1).ToString() + LanguagePack.TipsRole(38);
        // From 100,000 upward the value is divided by 10,000 and followed by TipsRole(37); for
        // example, 123456 becomes 12.3456 and then 12.3. Anything below 100,000, including
        // negatives, is printed in full.
        if (val >= 100000L)
            return SuperRound(val / (10000f), 1).ToString() + LanguagePack.TipsRole(37);
        return val.ToString();
    }
    /// <summary>
    /// 时间戳转为 DateTime
    /// </summary>
    public static DateTime StampToDateTime(int timeStamp)
    {
        // Converts the 1970-01-01 epoch to local time with the current time zone and then adds the
        // seconds, so the result is local time. A negative stamp lands before the epoch.
        return TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(timeStamp);
    }
    /// <summary>
    /// Returns true only when the local calendar date of currUnix differs from the date remembered
    /// from the previous call, and it updates the remembered value on every call. While
    /// currDateTime is still the default year-1 value, the call only seeds it and returns false.
    /// </summary>
    public static bool IsAnotherDay(int currUnix)
    {
        if (currDateTime.Year == 1)
        {
            currDateTime = StampToDateTime(currUnix);
            return false;
        }
        DateTime buff = StampToDateTime(currUnix);
        // For example, a previous call at 23:59 on the 5th and this call at 00:01 on the 6th
        // differ in Day, so the result is true. Moving back to an earlier date also returns true.
        if (currDateTime.Year != buff.Year || currDateTime.Month != buff.Month || currDateTime.Day != buff.Day)
        {
            currDateTime = buff;
            return true;
        }
        currDateTime = buff;
        return false;
    }
    /// <summary>
    /// token
    /// </summary>
    public static UInt64 Token
    {
        set { token = value; }
        get { return token; }
    }
    /// <summary>
    /// 手机帐号数据存储路径
    /// </summary>
    public static string AccountPath
    {
        get
        {
            // Built from Path, so it follows the same platform and GameSP rules.
            return Path + "account/Account";
        }
    }
    /// <summary>
    /// 存储下载的实时任务头像文件夹
    /// </summary>
    public static string DLTexturePath
    {
        get
        {
            // Built from Config.GameDataPath rather than from Path.
            return Config.GameDataPath + "downloadRes/";
        }
    }

    /// <summary>
    /// 服务器时间
    /// </summary>
    public static int Time_Server
    {
        get
        {
            // When no server time has been set, the seconds since the local-time epoch are
            // computed from the device clock and cached. Later reads return that same number until
            // the setter replaces it, so the value does not advance by itself.
            if (servetTime == 0)
            {
                System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                System.DateTime nowTime = System.DateTime.Now;
                servetTime = (int)(nowTime - startTime).TotalSeconds;
            }
            return servetTime;
        }
        set
        {
            servetTime = value;
        }
    }
    public static MatchInfo CurrMatchInfo
    {
        set { currMatchInfo = value; }
        get
        {
            // Creates an empty MatchInfo lazily, so this getter never returns null; assigning null
            // just yields a fresh instance on the next read.
            if (currMatchInfo == null)
            {
                currMatchInfo = new MatchInfo();
            }
            return currMatchInfo;
        }
    }
    /// <summary>
    /// 系统数据存储路径
    /// </summary>
    public static string Path
    {
        get
        {
            // Android uses an absolute external-storage folder, Windows uses LocalApplicationData,
            // and iOS and all other platforms use persistentDataPath. Every folder name ends with
            // GameSP, so changing GameSP changes where the account file lives.
            if (Application.platform == RuntimePlatform.Android)//手机版的绝对路径外存
                return "/mnt/sdcard/jalrevexdata" + GameSP + "/";
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/jalrevexdata" + GameSP + "/";//windows保存路径
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                return Application.persistentDataPath + "/jalrevexdata" + GameSP + "/";//ios保存路径
            else
                return Application.persistentDataPath + "/jalrevexdata" + GameSP + "/";
        }
    }
    #region 比赛数据初始化
    /// <summary>
    /// 初始化游戏内部数据(执行完成会回调)
    /// </summary>
    public static int Init_VOB_Config(string path, string filename, VoBase list, Action<VoBase> finish)
    {
        // The catch only covers exceptions thrown while LoadConfig itself runs; if LoadConfig
        // invokes the callback later, exceptions thrown there are outside this try. The method
        // returns 0 in every case, so only finish tells the caller that loading completed.
        try
        {
            // The callback fills the caller's own list object in place and then passes that same
            // object to finish, which is skipped when null.
            Engine001.Instance.LoadConfig(path, filename, (json) =>
            {
                list.Unserialized(json);
                if (finish != null)
                    finish(list);
            });
        }
        catch (System.Exception e)  //捕获异常 
        {
            Debug.LogError(string.Format("err in Init_upstar_Config path={0} filename={1} error={2}", path, filename, e.Message));
        }
        return 0;
    }

    /// <summary>
    /// 一些配置信息8333的配置信息
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public static CongfigItem GetGameExtraInfoByGameID(int gid)
    {
        // Entries are keyed by the game id's decimal string, so gid 5 looks up "5". Returns null
        // when the dictionary is absent or has no such key.
        if (gServerOther.dict != null && gServerOther.dict.ContainsKey(gid.ToString()))
        {
            return gServerOther.dict[gid.ToString()];
        }
        return null;
    }
    #endregion
    #region 用户名字
    /// <summary>
    /// Insert-or-replace, so saving a repeated id overwrites the earlier nickname.
    /// </summary>
    public static void SaveNickName(string id, string item)
    {
        if (userNickDic.ContainsKey(id))
        {
            userNickDic[id] = item;
        }
        else
        {
            userNickDic.Add(id, item);
        }
    }
    /// <summary>
    /// Returns an empty string rather than null for an unknown id.
    /// </summary>
    public static string GetNickName(string id)
    {
        if (userNickDic.ContainsKey(id))
        {
            return userNickDic[id];
        }
        return string.Empty;
    }
    #endregion
    #region 道具信息
    /// <summary>
    /// 比赛场内道具，可投掷物道具
    /// </summary>
    public static void SavePropItem(int index, PropItem item)
    {
        // Insert-or-replace by index, then records a throw count of 0 for the item's itemid in the
        // current match info.
        if (propItemDic.ContainsKey(index))
        {
            propItemDic[index] = item;
        }
        else
        {
            propItemDic.Add(index, item);
        }
        // Reading CurrMatchInfo creates one if needed, so this branch runs on every call. A null
        // item is stored in the dictionary first, and reading item.itemid then throws.
        if (CurrMatchInfo != null)
        {
            CurrMatchInfo.SaveThrowNum(item.itemid, 0);
        }
    }
    /// <summary>
    /// Returns null for an index that was never saved.
    /// </summary>
    public static PropItem GetPropItemByIndex(int index)
    {
        if (propItemDic.ContainsKey(index))
        {
            return propItemDic[index];
        }
        return null;
    }
    #endregion
    #region 抛出函数
    /// <summary>
    /// Each On... method below only checks the event for null before invoking it, so with no
    /// subscribers the call does nothing. With subscribers, all handlers run synchronously on the
    /// caller's thread in the order they were added, and an exception in one stops the rest.
    /// </summary>
    public static void onHttpGetPlayerData()
    {
        if (event_HttpGetPlayerData != null)
        {
            event_HttpGetPlayerData();
        }
    }
    /// <summary>
    /// Passes the live userNickDic, so any change a handler makes to it changes the shared cache.
    /// </summary>
    public static void onHttpGetNick(int type)
    {
        if (event_HttpGetUserNick != null)
        {
            event_HttpGetUserNick(userNickDic, type);
        }
    }
    /// <summary>
    /// These per-player notifications pass the caller's Player object through unchanged; they
    /// differ only in which event's subscribers receive it.
    /// </summary>
    public static void OnPlayerInfoReady(Player p)//用户准备
    {
        if (event_PlayerInfoReady != null)
        {
            event_PlayerInfoReady(p);
        }
    }
    public static void OnUpdatePlayerInfo(Player p)//更新用户状态
    {
        if (event_UpdatePlayerInfo != null)
        {
            event_UpdatePlayerInfo(p);
        }
    }
    public static void OnPlayerInfoReconnect(Player p)//重联
    {
        if (event_PlayerInfoReconnect != null)
        {
            event_PlayerInfoReconnect(p);
        }
    }
    public static void OnUpdatePlayerRank(Player p)//更新用户状态
    {
        if (event_UpdatePlayerRank != null)
        {
            event_UpdatePlayerRank(p);
        }
    }
    public static void OnUpdatePlayerRankInGame(Player p)//更新用户排名status
    {
        if (event_UpdatePlayerRankInGame != null)
        {
            event_UpdatePlayerRankInGame(p);
        }
    }
    public static void OnUpdatePlayerCrit(Player p)//更新用户crit
    {
        if (event_UpdatePlayerCrit != null)
        {
            event_UpdatePlayerCrit(p);
        }
    }
    public static void OnShowRole(int index)
    {
        if (event_ShowRole != null)
        {
            event_ShowRole(index);
        }
    }
    public static void OnShowPrzieUI()
    {
        if (event_ShowPrzieUI != null)
        {
            event_ShowPrzieUI();
        }
    }
    public static void OnMatchOver(int type)
    {
        if (event_MatchOver != null)
        {
            event_MatchOver(type);
        }
    }
    public static void OnRequertQuitDesk(int type)
    {
        if (event_RequertQuitDesk != null)
        {
            event_RequertQuitDesk(type);
        }
    }
    public static void OnConfirmQuitDesk(int type)
    {
        if (event_ConfirmQuitDesk != null)
        {
            event_ConfirmQuitDesk(type);
        }
    }
    public static void OnMatchToRole()
    {
        if (event_MatcToRole != null)
        {
            event_MatcToRole();
        }
    }
    public static void OnUsePropItem(ThrowItem item)
    {
        if (event_usePropItem != null)
        {
            event_usePropItem(item);
        }
    }
    public static void OnSendMsg_4_1()
    {
        if (event_SendMsg_4_1 != null)
        {
            event_SendMsg_4_1();
        }
    }
    #region 物品相关
    public static void OnUnLoadGame()
    {
        if (event_OnUnLoadGame != null)
        {
            event_OnUnLoadGame();
        }
    }
    public static void OnBFHostQuit()
    {
        if (event_OnBFHostQuit != null)
        {
            event_OnBFHostQuit();
        }
    }
    /// <summary>
    /// Forwards uid, deskid, siteid and uindex to event_OnBFKick exactly as given.
    /// </summary>
    public static void OnBFKick(int uid, short deskid, byte siteid, int uindex)
    {
        if (event_OnBFKick != null)
        {
            event_OnBFKick(uid, deskid, siteid, uindex);
        }
    }
    public static void OnKickedByBFHost()
    {
        if (event_OnKickedByBFHost != null)
        {
            event_OnKickedByBFHost();
        }
    }
    public static void OnCheckBFItemInfo(int ret)
    {
        if (event_OnCheckBFItemInfo != null)
        {
            event_OnCheckBFItemInfo(ret);
        }
    }
    #endregion
    #region 重连相关
    /// <summary>
    /// Passes the string through unchanged; any parsing is left to event_OnReconncetMatchInfo
    /// handlers.
    /// </summary>
    public static void OnReconncetMatchInfo(string str)
    {
        if (event_OnReconncetMatchInfo != null)
        {
            event_OnReconncetMatchInfo(str);
        }
    }
    public static void OnReconncetOver()
    {
        if (event_OnReconncetOver != null)
        {
            event_OnReconncetOver();
        }
    }
    public static void OnGameReconnectOK()
    {
        if (event_OnGameReconnectOK != null)
        {
            event_OnGameReconnectOK();
        }
    }
    #endregion
    public static void OnRequestRank()
    {
        if (event_OnRequestRank != null)
        {
            event_OnRequestRank();
        }
    }
    public static void OnChangeDesk()
    {
        if (event_OnChangeDesk != null)
        {
            event_OnChangeDesk();
        }
    }
    public static void OnResetThrowItem()
    {
        if (event_OnResetThrowItem != null)
        {
            event_OnResetThrowItem();
        }
    }
    public static void OnGetRankList()
    {
        if (event_OnGetRankList != null)
        {
            event_OnGetRankList();
        }
    }
    /// <summary>
    /// Hands step unchanged to event_OnGetNewbieProgress handlers.
    /// </summary>
    public static void OnGetNewbieProgress(int step)
    {
        if (event_OnGetNewbieProgress != null)
        {
            event_OnGetNewbieProgress(step);
        }
    }

    /// <summary>
    /// Handlers receive the raw json text and do their own parsing.
    /// </summary>
    public static void OnCommonJson(string json)
    {
        if (event_OnCommonJson != null)
        {
            event_OnCommonJson(json);
        }
    }
    #endregion

}

/// <summary>
/// Holds the HttpUrl strings, the TcpLinks entries and the PayUrl and CdnUrl strings, converted to
/// and from MyJson nodes.
/// </summary>
public class Links_List : VoBase
{
    public string[] HttpUrl;
    public tcpLinks[] TcpLinks;
    public string PayUrl;
    public string CdnUrl;
    public Links_List()
    {
    }
    /// <summary>
    /// A null array is written as a null node rather than left out, and each null TcpLinks element
    /// becomes a null node in its position, so array lengths survive a round trip.
    /// </summary>
    public override MyJson.IJsonNode Serialized()
    {
        MyJson.JsonNode_Object json = new MyJson.JsonNode_Object();
        if (HttpUrl != null)
        {
            MyJson.JsonNode_Array HttpUrlList = new MyJson.JsonNode_Array();
            foreach (var t in HttpUrl)
            {
                HttpUrlList.Add(new MyJson.JsonNode_ValueString(t));
            }
            json["HttpUrl"] = HttpUrlList;
        }
        else
            json["HttpUrl"] = jsonNull();
        if (TcpLinks != null)
        {
            MyJson.JsonNode_Array TcpLinksList = new MyJson.JsonNode_Array();
            foreach (var t in TcpLinks)
            {
                TcpLinksList.Add(t != null ? t.Serialized() : jsonNull());
            }
            json["TcpLinks"] = TcpLinksList;
        }
        else
            json["TcpLinks"] = jsonNull();
        // PayUrl and CdnUrl are always written as string nodes, even when they are null.
        json["PayUrl"] = new MyJson.JsonNode_ValueString(PayUrl);
        json["CdnUrl"] = new MyJson.JsonNode_ValueString(CdnUrl);
        return json;
    }
    /// <summary>
    /// Expects an object node; for any other node the as-cast gives null and the first ContainsKey
    /// call throws. A field is overwritten only when its key is present and non-null, so a partial
    /// document leaves the other fields as they were.
    /// </summary>
    public override void Unserialized(MyJson.IJsonNode json)
    {
        MyJson.JsonNode_Object node = json as MyJson.JsonNode_Object;
        if (node.ContainsKey("HttpUrl") && !node["HttpUrl"].IsNull())
        {
            MyJson.JsonNode_Array HttpUrlList = (MyJson.JsonNode_Array)node["HttpUrl"];
            // A new array sized to the JSON array replaces any previous one, and each element is
            // cast to a string node.
            HttpUrl = new string[HttpUrlList.Count];
            for (int a = 0; a < HttpUrl.Length; a++)
            {
                HttpUrl[a] = ((MyJson.JsonNode_ValueString)HttpUrlList[a]);
            }
        }
        if (node.ContainsKey("TcpLinks") && !node["TcpLinks"].IsNull())
        {
            MyJson.JsonNode_Array TcpLinksList = (MyJson.JsonNode_Array)node["TcpLinks"];
            TcpLinks = new tcpLinks[TcpLinksList.Count];
            for (int a = 0; a < TcpLinks.Length; a++)
            {
                // A null element leaves its slot null, matching what Serialized writes for a null
                // entry.
                if (!TcpLinksList[a].IsNull())
                {
                    tcpLinks TcpLinksItem = new tcpLinks();
                    TcpLinksItem.Unserialized((MyJson.JsonNode_Object)TcpLinksList[a]);
                    TcpLinks[a] = TcpLinksItem;
                }
            }
        }
        if (node.ContainsKey("PayUrl") && !node["PayUrl"].IsNull())
        {
            PayUrl = ((MyJson.JsonNode_ValueString)node["PayUrl"]);
        }
        if (node.ContainsKey("CdnUrl") && !node["CdnUrl"].IsNull())
        {
            CdnUrl = ((MyJson.JsonNode_ValueString)node["CdnUrl"]);
        }
    }
}
/// <summary>
/// A single TCP endpoint, url plus port, using the same JSON mapping rules as Links_List.
/// </summary>
public class tcpLinks : VoBase
{
    public string url;
    public int port;
    public tcpLinks()
    {
    }
    public override MyJson.IJsonNode Serialized()
    {
        MyJson.JsonNode_Object json = new MyJson.JsonNode_Object();
        json["url"] = new MyJson.JsonNode_ValueString(url);
        json["port"] = new MyJson.JsonNode_ValueNumber(port);
        return json;
    }
    public override void Unserialized(MyJson.IJsonNode json)
    {
        MyJson.JsonNode_Object node = json as MyJson.JsonNode_Object;
        if (node.ContainsKey("url") && !node["url"].IsNull())
        {
            url = ((MyJson.JsonNode_ValueString)node["url"]);
        }
        if (node.ContainsKey("port") && !node["port"].IsNull())
        {
            // port keeps its previous value, 0 for a new instance, when the key is missing or
            // null.
            port = ((MyJson.JsonNode_ValueNumber)node["port"]);
        }
    }
}

/// <summary>
/// Every request method builds a oneForm with 10000 and the action number shown in its region
/// title, adds its fields and sends it with HttpManager. The matching CallBack_ method raises
/// event_useraccount with a kind code: 0 for init, 1 for nickname, 2 for phone binding, 3 for
/// password, 4 for real name and 5 for unbinding.
/// </summary>
public class UserAccountSys
{
    /// <summary>
    /// Handlers receive (status, kind, strings, bonus). Status comes from the reply, and 0 is the
    /// only value on which the reply data is read. A missing reply is reported as status 1.
    /// </summary>
    public static event Event_UserAccount event_useraccount;

    #region 初始化用户账号系统，是否绑定手机、注册功能和修改昵称密码功能，初始化未绑定

    /// <summary>
    /// 初始化用户账号系统 11
    /// </summary>
    public static void InitAccountSys()
    {
        // Dereferences Global_Variable.links_list, so the link list must already be loaded; the
        // same holds for every request method in this class.
        oneForm msg = new oneForm(10000, 11, null, Global_Variable.links_list.HttpUrl);
        HttpManager.SendHttpMessage(msg);
    }
    /// <summary>
    /// 初始化用户账号系统回调
    /// </summary>
    public static void CallBack_InitAccountSys(oneForm msg)
    {
        // When msg.Return is null the status is set to 1; otherwise it comes from the parsed
        // HttpData, and only status 0 updates the tel and card flags. If subscribed, the event
        // fires once with kind 0, null strings and a null bonus.
        HttpData e = new HttpData();
        accountinit accountinitItem = new accountinit();
        if (msg.Return == null)
        {
            e.status = 1;
        }
        else
        {
            e.Unserialized(msg.Return.text);
            if (e.status == 0)
            {
                accountinitItem.Unserialized(e.data);
                Global_Variable.curr_account_isTel = accountinitItem.tel == 1;
                Global_Variable.curr_account_isCard = accountinitItem.card == 1;
            }
        }
        if (event_useraccount != null)
        {
            event_useraccount(e.status, 0, null, null);
        }
    }
    #endregion

    #region 修改昵称 5

    /// <summary>
    /// 修改昵称
    /// </summary>
    /// <param name="unick"></param>
    public static void ModifyNick(string unick)
    {
        oneForm msg = new oneForm(10000, 5, null, Global_Variable.links_list.HttpUrl);
        msg.ADDField("unick", unick);
        HttpManager.SendHttpMessage(msg);
    }
    /// <summary>
    /// 修改昵称回调
    /// </summary>
    public static void CallBack_ModifyNick(oneForm msg)
    {
        string[] upDataStr = null;
        HttpData e = new HttpData();
        modifynick modifynickItem = new modifynick();
        if (msg.Return == null)
        {
            e.status = 1;
        }
        else
        {
            e.Unserialized(msg.Return.text);
            if (e.status == 0)
            {
                modifynickItem.Unserialized(e.data);
                upDataStr = new string[1];
                upDataStr[0] = modifynickItem.unick;
                // On success the event fires here with the new nickname and any bonus, and the
                // return that follows keeps the event below from firing a second time.
                if (event_useraccount != null)
                {
                    event_useraccount(e.status, 1, upDataStr, modifynickItem.bonus);
                }
                return;
            }
        }
        // Reached on a missing reply or a non-zero status; handlers get null strings and a null
        // bonus.
        if (event_useraccount != null)
        {
            event_useraccount(e.status, 1, upDataStr, null);
        }
    }
    #endregion

    #region 绑定手机号 7

    /// <summary>
    /// 绑定手机号
    /// </summary>
    /// <param name="utel">手机</param>
    public static void BindingPhoneNumber(string utel)
    {
        oneForm msg = new oneForm(10000, 7, null, Global_Variable.links_list.HttpUrl);
        msg.ADDField("utel", utel);
        HttpManager.SendHttpMessage(msg);
    }
    /// <summary>
    /// 绑定手机号回调
    /// </summary>
    public static void CallBack_BindingPhoneNumber(oneForm msg)
    {
        string[] upDataStr = null;
        HttpData e = new HttpData();
        bindingphone bindingphoneItem = new bindingphone();
        if (msg.Return == null)
        {
            e.status = 1;
        }
        else
        {
            e.Unserialized(msg.Return.text);
            if (e.status == 0)
            {
                // On status 0 the single string is the utel value read back from the reply, not
                // the argument that was sent.
                bindingphoneItem.Unserialized(e.data);
                upDataStr = new string[1];
                upDataStr[0] = bindingphoneItem.utel;
            }
        }
        if (event_useraccount != null)
        {
            event_useraccount(e.status, 2, upDataStr, null);
        }
    }
    #endregion

    #region 实名认证 8

    /// <summary>
    /// 实名认证
    /// </summary>
    /// <param name="name">姓名</param>
    /// <param name="card">身份证</param>
    public static void RealNameAuthentication(string name, string card)
    {
        oneForm msg = new oneForm(10000, 8, null, Global_Variable.links_list.HttpUrl);
        msg.ADDField("utname", name);
        msg.ADDField("ucard", card);
        HttpManager.SendHttpMessage(msg);
    }
    /// <summary>
    /// 实名认证回调
    /// </summary>
    public static void CallBack_RealNameAuthentication(oneForm msg)
    {
        string[] upDataStr = null;
        HttpData e = new HttpData();
        realnameauthentication realnameauthenticationItem = new realnameauthentication();
        if (msg.Return == null)
        {
            e.status = 1;
        }
        else
        {
            e.Unserialized(msg.Return.text);
            if (e.status == 0)
            {
                realnameauthenticationItem.Unserialized(e.data);
                // The result array holds the name first and the card number second.
                upDataStr = new string[2];
                upDataStr[0] = realnameauthenticationItem.utname;
                upDataStr[1] = realnameauthenticationItem.ucard;
            }
        }
        if (event_useraccount != null)
        {
            event_useraccount(e.status, 4, upDataStr, null);
        }
    }
    #endregion

    #region 修改密码 9

    /// <summary>
    /// 修改密码
    /// </summary>
    /// <param name="new1">新密码</param>
    /// <param name="new2">确认新密码</param>
    /// <param name="old">原密码</param>
    public static void ChangePassword(string new1, string new2, string old)
    {
        oneForm msg = new oneForm(10000, 9, null, Global_Variable.links_list.HttpUrl);
        // Passwords are sent only as JalrevexPwdMd5 hashes, never as plain text.
        msg.ADDField("upwd", MessageDate.JalrevexPwdMd5(new1));
        msg.ADDField("urepwd", MessageDate.JalrevexPwdMd5(new2));
        msg.ADDField("uold", MessageDate.JalrevexPwdMd5(old));
        HttpManager.SendHttpMessage(msg);
    }
    /// <summary>
    /// 修改密码回调
    /// </summary>
    public static void CallBack_ChangePassword(oneForm msg)
    {
        string[] upDataStr = null;
        HttpData e = new HttpData();
        changepwd changepwdItem = new changepwd();
        if (msg.Return == null)
        {
            e.status = 1;
        }
        else
        {
            e.Unserialized(msg.Return.text);
            if (e.status == 0)
            {
                changepwdItem.Unserialized(e.data);
                // A two-slot array is passed on, with upwd in slot 0 and slot 1 left null.
                upDataStr = new string[2];
                upDataStr[0] = changepwdItem.upwd;
            }
        }
        if (event_useraccount != null)
        {
            event_useraccount(e.status, 3, upDataStr, null);
        }
    }
    #endregion

    #region 取消绑定手机号 10

    /// <summary>
    /// 取消绑定手机 10
    /// </summary>
    /// <param name="utel">手机</param>
    public static void UnBindingPhoneNumber(string utel)
    {
        oneForm msg = new oneForm(10000, 10, null, Global_Variable.links_list.HttpUrl);
        msg.ADDField("utel", utel);
        HttpManager.SendHttpMessage(msg);
    }
    /// <summary>
    /// 取消绑定手机回回调
    /// </summary>
    public static void CallBack_UnBindingPhoneNumber(oneForm msg)
    {
        // No data is read for this action, so handlers always get null strings, and only the
        // status distinguishes the outcomes.
        string[] upDataStr = null;
        HttpData e = new HttpData();
        if (msg.Return == null)
        {
            e.status = 1;
        }
        else
        {
            e.Unserialized(msg.Return.text);
        }
        if (event_useraccount != null)
        {
            event_useraccount(e.status, 5, upDataStr, null);
        }
    }
    #endregion

    #region 初始回调
    /// <summary>
    /// Reply data for initialization; CallBack_InitAccountSys compares tel and card with 1 to set
    /// the Global_Variable flags.
    /// </summary>
    public class accountinit : VoBase
    {
        public int tel;
        public int card;
        public accountinit()
        {
        }
        public override MyJson.IJsonNode Serialized()
        {
            MyJson.JsonNode_Object json = new MyJson.JsonNode_Object();
            json["tel"] = new MyJson.JsonNode_ValueNumber(tel);
            json["card"] = new MyJson.JsonNode_ValueNumber(card);
            return json;
        }
        public override void Unserialized(MyJson.IJsonNode json)
        {
            MyJson.JsonNode_Object node = json as MyJson.JsonNode_Object;
            if (node.ContainsKey("tel") && !node["tel"].IsNull())
            {
                tel = ((MyJson.JsonNode_ValueNumber)node["tel"]);
            }
            if (node.ContainsKey("card") && !node["card"].IsNull())
            {
                card = ((MyJson.JsonNode_ValueNumber)node["card"]);
            }
        }
    }
    #endregion

    #region 昵称修改回调
    public class modifynick : VoBase
    {
        public string unick;
        public Bonus[] bonus;
        public modifynick()
        {
        }
        public override MyJson.IJsonNode Serialized()
        {
            MyJson.JsonNode_Object json = new MyJson.JsonNode_Object();
            json["unick"] = new MyJson.JsonNode_ValueString(unick);
            // A null bonus array is written as a null node, and null elements become null nodes in
            // place.
            if (bonus != null)
            {
                MyJson.JsonNode_Array bonusList = new MyJson.JsonNode_Array();
                foreach (var t in bonus)
                {
                    bonusList.Add(t != null ? t.Serialized() : jsonNull());
                }
                json["bonus"] = bonusList;
            }
            else
                json["bonus"] = jsonNull();
            return json;
        }
        public override void Unserialized(MyJson.IJsonNode json)
        {
            MyJson.JsonNode_Object node = json as MyJson.JsonNode_Object;
            if (node.ContainsKey("unick") && !node["unick"].IsNull())
            {
                unick = ((MyJson.JsonNode_ValueString)node["unick"]);
            }
            // When the key is missing or null, bonus stays as it was (null for a new instance),
            // and that is what CallBack_ModifyNick forwards. Null elements leave their slots null.
            if (node.ContainsKey("bonus") && !node["bonus"].IsNull())
            {
                MyJson.JsonNode_Array bonusList = (MyJson.JsonNode_Array)node["bonus"];
                bonus = new Bonus[bonusList.Count];
                for (int a = 0; a < bonus.Length; a++)
                {
                    if (!bonusList[a].IsNull())
                    {
                        Bonus bonusItem = new Bonus();
                        bonusItem.Unserialized((MyJson.JsonNode_Object)bonusList[a]);
                        bonus[a] = bonusItem;
                    }
                }
            }
        }
    }
    #endregion

    #region 绑定手机回调
    public class bindingphone : VoBase
    {
        public string utel;//帐号
        public bindingphone()
        {
        }
        public override MyJson.IJsonNode Serialized()
        {
            MyJson.JsonNode_Object json = new MyJson.JsonNode_Object();
            json["utel"] = new MyJson.JsonNode_ValueString(utel);
            return json;
        }
        public override void Unserialized(MyJson.IJsonNode json)
        {
            MyJson.JsonNode_Object node = json as MyJson.JsonNode_Object;
            if (node.ContainsKey("utel") && !node["utel"].IsNull())
            {
                utel = ((MyJson.JsonNode_ValueString)node["utel"]);
            }
        }
    }
    #endregion

    #region 实名认证回调
    public class realnameauthentication : VoBase
    {
        public string ucard;//身份证
        public string utname;//姓名
        public realnameauthentication()
        {
        }
        public override MyJson.IJsonNode Serialized()
        {
            MyJson.JsonNode_Object json = new MyJson.JsonNode_Object();
            json["ucard"] = new MyJson.JsonNode_ValueString(ucard);
            json["utname"] = new MyJson.JsonNode_ValueString(utname);
            return json;
        }
        public override void Unserialized(MyJson.IJsonNode json)
        {
            MyJson.JsonNode_Object node = json as MyJson.JsonNode_Object;
            if (node.ContainsKey("ucard") && !node["ucard"].IsNull())
            {
                ucard = ((MyJson.JsonNode_ValueString)node["ucard"]);
            }
            if (node.ContainsKey("utname") && !node["utname"].IsNull())
            {
                utname = ((MyJson.JsonNode_ValueString)node["utname"]);
            }
        }
    }
    #endregion

    #region 修改密码回调
    public class changepwd : VoBase
    {
        public string upwd;//密码
        public changepwd()
        {
        }
        public override MyJson.IJsonNode Serialized()
        {
            MyJson.JsonNode_Object json = new MyJson.JsonNode_Object();
            json["upwd"] = new MyJson.JsonNode_ValueString(upwd);
            return json;
        }
        public override void Unserialized(MyJson.IJsonNode json)
        {
            MyJson.JsonNode_Object node = json as MyJson.JsonNode_Object;
            if (node.ContainsKey("upwd") && !node["upwd"].IsNull())
            {
                upwd = ((MyJson.JsonNode_ValueString)node["upwd"]);
            }
        }
    }
    #endregion

}
/// <summary>
/// Four integer fields written as number nodes. Unserializing leaves any field whose key is missing
/// or null at its previous value.
/// </summary>
public class Bonus : VoBase
{
    public int etype;
    public int id;
    public int val;
    public int ele;
    public Bonus()
    {
    }
    public override MyJson.IJsonNode Serialized()
    {
        MyJson.JsonNode_Object json = new MyJson.JsonNode_Object();
        json["etype"] = new MyJson.JsonNode_ValueNumber(etype);
        json["id"] = new MyJson.JsonNode_ValueNumber(id);
        json["val"] = new MyJson.JsonNode_ValueNumber(val);
        json["ele"] = new MyJson.JsonNode_ValueNumber(ele);
        return json;
    }
    public override void Unserialized(MyJson.IJsonNode json)
    {
        MyJson.JsonNode_Object node = json as MyJson.JsonNode_Object;
        if (node.ContainsKey("etype") && !node["etype"].IsNull())
        {
            etype = ((MyJson.JsonNode_ValueNumber)node["etype"]);
        }
        if (node.ContainsKey("id") && !node["id"].IsNull())
        {
            id = ((MyJson.JsonNode_ValueNumber)node["id"]);
        }
        if (node.ContainsKey("val") && !node["val"].IsNull())
        {
            val = ((MyJson.JsonNode_ValueNumber)node["val"]);
        }
        if (node.ContainsKey("ele") && !node["ele"].IsNull())
        {
            ele = ((MyJson.JsonNode_ValueNumber)node["ele"]);
        }
    }
}
/// <summary>
/// Base type for the JSON-mapped classes; subclasses override the node-based Serialized and
/// Unserialized. The base Serialized returns null, and the base Unserialized does nothing.
/// </summary>
public class VoBase
{
    public VoBase()
    { }
    //这个方法实现返回Json格式的字符串
    public virtual MyJson.IJsonNode Serialized()
    {
        return null;
    }

    public virtual void Unserialized(MyJson.IJsonNode json)
    {
    }
    /// <summary>
    /// An empty string leaves the object unchanged. Any other text is parsed with
    /// MyJson.MyJson.Parse and passed to the subclass's node overload.
    /// </summary>
    public void Unserialized(string json)
    {
        if (json != string.Empty)
        {
            Unserialized(MyJson.MyJson.Parse(json));
        }
    }
    /// <summary>
    /// A number node marked as null, used by subclasses to write an explicit null for absent arrays
    /// and dictionaries.
    /// </summary>
    protected MyJson.JsonNode_ValueNumber jsonNull()
    {
        MyJson.JsonNode_ValueNumber emptyJson = new MyJson.JsonNode_ValueNumber();
        emptyJson.SetNull();
        return emptyJson;
    }
}
/// <summary>
/// A language name plus a key-to-text dictionary, looked up with GetString.
/// </summary>
public class LangPack : VoBase
{
    public string lang;
    public Dictionary<string, string> dict;
    public LangPack()
    { }
    public override MyJson.IJsonNode Serialized()
    {
        MyJson.JsonNode_Object json = new MyJson.JsonNode_Object();
        json["lang"] = new MyJson.JsonNode_ValueString(lang);
        // A null dict is written as a null node; otherwise each entry becomes a string property of
        // a nested object.
        if (dict != null)
        {
            MyJson.JsonNode_Object kvp = new MyJson.JsonNode_Object();
            foreach (var kv in dict)
            {
                kvp[kv.Key] = new MyJson.JsonNode_ValueString(kv.Value);
            }
            json["dict"] = kvp;
        }
        else
            json["dict"] = jsonNull();
        return json;
    }
    public override void Unserialized(MyJson.IJsonNode json)
    {
        MyJson.JsonNode_Object node = json as MyJson.JsonNode_Object;
        if (node.ContainsKey("lang") && !node["lang"].IsNull())
        {
            lang = ((MyJson.JsonNode_ValueString)node["lang"]);
        }
        if (node.ContainsKey("dict") && !node["dict"].IsNull())
        {
            // When the dict key is present and non-null, a new dictionary replaces the old one, so
            // entries from an earlier load do not carry over.
            MyJson.JsonNode_Object dictNode = (MyJson.JsonNode_Object)node["dict"];
            dict = new Dictionary<string, string>();
            foreach (var kv in dictNode)
            {
                dict[kv.Key] = (string)(kv.Value as MyJson.JsonNode_ValueString);
            }
        }
    }
    /// <summary>
    /// 取得值对应的语言
    /// GetString(TypeUtil.Intl_XX)
    /// </summary>
    public string GetString(string key)
    {
        // Falls back to the key itself, so a missing translation shows the key text. For example,
        // GetString("abc") returns "abc" when dict is null or has no "abc" entry.
        string retStr = key;
        if (dict != null && dict.ContainsKey(key))
        {
            retStr = dict[key];
        }
        return retStr;
    }

}
