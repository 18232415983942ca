/*
 * Declares the delegate types that the program's events, HTTP requests and asset loads use for
 * callbacks; only signatures are defined here, with no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void ActionActive();
public delegate void Button_Back();
public delegate void DataUpdate(int state);
/// <summary>
/// DownLoadCallback and HttpCallback have the same oneForm signature but are separate types, so one
/// method fits either, yet an instance of one can't be assigned to a variable of the other.
/// </summary>
public delegate void DownLoadCallback(oneForm msg);
public delegate void Event_BFKick(int uid, short deskid, byte siteid, int uindex);
public delegate void Event_BaoMingCompleted(BaomingCompelet bao);
public delegate void Event_CheckBFItemInfo(int ret);
public delegate void Event_Common();
public delegate void Event_CommonJson(string json);
public delegate void Event_CommonString(string str);
/// <summary>
/// The _Game and _Role pairs for connecting, message arrival and socket close share signatures in
/// the same way, each pair being two distinct types.
/// </summary>
public delegate void Event_Connected_Game(int ret);
public delegate void Event_Connected_Role(int ret);
public delegate void Event_DeskChanged(int type);
public delegate void Event_DeskPlayerChanged(Player p, PlayerChangedType type);
public delegate void Event_EnterDeskCompleted(int ret);
public delegate void Event_Exchange(int state, Bonus[] bonus, int left);
public delegate void Event_GetPrize(int state, int prizeid, Bonus[] bonus);
public delegate void Event_HttpDownload(string key, string fileName);
public delegate void Event_HttpGetPlayerData();
public delegate void Event_HttpGetUserNick(Dictionary<string, string> dic, int type);
/// <summary>
/// The three input-number delegates differ in result: one returns a bool for the value, one returns
/// a string, and the close callback also receives a GameObject.
/// </summary>
public delegate bool Event_InputNumCheckRet(string val);
public delegate string Event_InputNumCheckVal(string val);
public delegate void Event_InputNumClose(string val, GameObject obj);
public delegate void Event_LoginRet(int ret, int rLogin, int u_index);
public delegate void Event_MatchOver(int type);
public delegate void Event_MessageArrivaled_Game(MessageDate msg);
public delegate void Event_MessageArrivaled_Role(MessageDate msg);
public delegate void Event_QuitDesk(int type);
public delegate void Event_RefreshMatchList();
public delegate void Event_Shop(int state, Bonus[] bonus);
public delegate void Event_ShowPrzieUI();
public delegate void Event_ShowRole(int index);
public delegate void Event_SocketClose_Game();
public delegate void Event_SocketClose_Role();
public delegate void Event_TipsFrmClick();
public delegate void Event_UpdatePlayerInfo(Player p);
public delegate void Event_UsePropItem(ThrowItem item);
public delegate void Event_UserAccount(int state, int type, string[] val, Bonus[] bonus);
public delegate void HttpCallback(oneForm msg);
/// <summary>
/// Receives an HTTP_ERROR kind together with the error text.
/// </summary>
public delegate void HttpCheckCallback(HTTP_ERROR errortype, string err);
public delegate void MjClick(Majiang val, int way);
public delegate void PokerClick(Poker val, int way);
public delegate void TipsClick(int button);
/// <summary>
/// The four loader callbacks all take the group name first; eLoadProgress passes need and have
/// counts instead of a result.
/// </summary>
public delegate void eLoadJsonOver(string gname, string val);
public delegate void eLoadProgress(string gname, int need, int have);
public delegate void eLoadUiOver(string gname, string val, GameObject ui);
public delegate void eLoadXMLOver(string gname, string val);
