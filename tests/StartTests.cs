/*
 * First checks that the shared start scene loaded config data into Global_Variable. It then saves
 * two accounts through Operate_Text.Deal_LocalAccount and starts a new Engine001 to check that the
 * saved list is loaded back. The account file, the global account list and the private static
 * "instance" field of Engine001 are restored afterwards, so later tests see the shared engine.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTheConfigsAndTheSavedAccounts()
    {
        TestScene.Ensure();
        Assert.Equal("首次登录可领取新手礼包", Global_Variable.loadingTips.dict["0"]);
        Assert.Equal("万", Global_Variable.langPack.GetString("r_37"));
        Assert.Equal("doudz", Global_Variable.GetGameExtraInfoByGameID(2).dll);
        Assert.Equal("话费赛", Global_Variable.matchTabInfo.dict[1].info);
        Assert.Equal("http://127.0.0.1:18080/", Global_Variable.links_list.HttpUrl[0]);

        string path = Global_Variable.AccountPath;
        // Null records that no file existed, so finally deletes the file instead of rewriting it.
        string saved = File.Exists(path) ? File.ReadAllText(path) : null;
        AccountList before = Global_Variable.account;
        Engine001 first = Engine001.Instance;
        GameObject go = new GameObject("StartTests.Engine001");
        try
        {
            Global_Variable.account = null;
            Operate_Text.Deal_LocalAccount(new Account { uname = "guest", lqd = 1 });
            Operate_Text.Deal_LocalAccount(new Account { uname = "alice", lqd = 0 });
            // Clearing the list again before the new engine starts means the assertion below only
            // sees what that engine loads.
            Global_Variable.account = null;
            go.AddComponent<Engine001>();
            TestScene.Run(0.1f);
            // The account saved last comes first, and guest keeps its lqd of 1.
            Assert.Equal(new[] { "alice", "guest" }, Global_Variable.account.accountlist.Select(a => a.uname));
            Assert.Equal(1, Global_Variable.account.accountlist[1].lqd);
        }
        finally
        {
            if (saved == null)
            {
                File.Delete(path);
            }
            else
            {
                File.WriteAllText(path, saved);
            }
            Global_Variable.account = before;
            // Puts back the first engine as the singleton after the second Engine001 was created.
            typeof(Engine001).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, first);
            Object.Destroy(go);
            TestScene.Run(0.1f);
        }
    }
}
