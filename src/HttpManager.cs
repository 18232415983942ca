using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Posts forms on VelnetraSDK.Self, to the first url that answers, and hands on the reply.
/// </summary>
public class HttpManager
{
    public static void SendHttpMessage(oneForm msg)
    {
        VelnetraSDK.Self.StartCoroutine(Post(msg));
    }

    static IEnumerator Post(oneForm msg)
    {
        WWWForm form = new WWWForm();
        form.AddField("mainid", msg.mainId);
        form.AddField("subid", msg.subId);
        foreach (KeyValuePair<string, string> field in msg.fields)
        {
            form.AddField(field.Key, field.Value);
        }
        foreach (string url in msg.urls)
        {
            WWW www = new WWW(url, form);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                msg.Return = www;
                break;
            }
        }
        if (msg.callback != null)
        {
            msg.callback(msg);
        }
        else
        {
            CallBack(msg);
        }
    }

    /// <summary>
    /// Forms built without a callback, as the account forms are, go to the account callback for
    /// their sub id.
    /// </summary>
    static void CallBack(oneForm msg)
    {
        if (msg.subId == 11)
        {
            UserAccountSys.CallBack_InitAccountSys(msg);
        }
        else if (msg.subId == 5)
        {
            UserAccountSys.CallBack_ModifyNick(msg);
        }
        else if (msg.subId == 7)
        {
            UserAccountSys.CallBack_BindingPhoneNumber(msg);
        }
        else if (msg.subId == 8)
        {
            UserAccountSys.CallBack_RealNameAuthentication(msg);
        }
        else if (msg.subId == 9)
        {
            UserAccountSys.CallBack_ChangePassword(msg);
        }
        else if (msg.subId == 10)
        {
            UserAccountSys.CallBack_UnBindingPhoneNumber(msg);
        }
    }
}
