/*
 * Runs the account calls of UserAccountSys against a local AccountServer and checks what each one
 * reports through event_useraccount. xUnit makes a new instance for every test. The constructor
 * saves the URL list and the two account flags, points the URL list at a server on a free loopback
 * port and subscribes OnReply. Dispose, which xUnit calls after every test, undoes all of that.
 * Every call goes through Send, which clears the recorded kind, runs the call, pumps TestScene
 * until a reply arrives and checks its kind; after that, status and data hold that reply.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class AccountTests : IDisposable
{
    readonly string[] urls;
    /// <summary>
    /// Field initializers run before the constructor body, so these hold the flags as they were
    /// before the test changed anything.
    /// </summary>
    readonly bool isTel = Global_Variable.curr_account_isTel;
    readonly bool isCard = Global_Variable.curr_account_isCard;
    readonly HttpListener server;
    int status;
    int kind;
    string[] data;

    public AccountTests()
    {
        TestScene.Ensure();
        urls = Global_Variable.links_list.HttpUrl;
        int port = FreePort();
        server = AccountServer.Start(port);
        Global_Variable.links_list.HttpUrl = new[] { "http://127.0.0.1:" + port + "/" };
        UserAccountSys.event_useraccount += OnReply;
    }

    public void Dispose()
    {
        UserAccountSys.event_useraccount -= OnReply;
        Global_Variable.links_list.HttpUrl = urls;
        Global_Variable.curr_account_isTel = isTel;
        Global_Variable.curr_account_isCard = isCard;
        server.Stop();
    }

    static int FreePort()
    {
        // Binding port 0 makes the OS pick an unused port. The probe is stopped before returning
        // so that AccountServer can bind the same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Only the latest reply is kept, and the bonus array is ignored.
    /// </summary>
    void OnReply(int state, int type, string[] val, Bonus[] bonus)
    {
        status = state;
        kind = type;
        data = val;
    }

    /// <summary>Makes the call, waits for its reply event and checks its kind.</summary>
    void Send(Action call, int expectedKind)
    {
        // Reply kinds run from 0 to 5, so -1 marks "no reply yet" and RunUntil waits for a new
        // reply instead of seeing the previous one.
        kind = -1;
        call();
        Assert.True(TestScene.RunUntil(() => kind != -1));
        Assert.Equal(expectedKind, kind);
    }

    [Fact]
    public void InitAccountSysReportsPhoneAndRealName()
    {
        // This is set before the first init, so the later false proves that init overwrote it from
        // the server. A fresh server starts with neither a phone nor a real name bound.
        Global_Variable.curr_account_isTel = true;
        Send(UserAccountSys.InitAccountSys, 0);
        Assert.Equal(0, status);
        Assert.False(Global_Variable.curr_account_isTel);
        Assert.False(Global_Variable.curr_account_isCard);
        Send(() => UserAccountSys.BindingPhoneNumber("13800000000"), 2);
        Send(() => UserAccountSys.RealNameAuthentication("张三", "110101199001011234"), 4);
        // The server keeps its state within one test. After binding and authentication, init
        // reports both flags true, and unbinding then clears only the phone flag.
        Send(UserAccountSys.InitAccountSys, 0);
        Assert.True(Global_Variable.curr_account_isTel);
        Assert.True(Global_Variable.curr_account_isCard);
        Send(() => UserAccountSys.UnBindingPhoneNumber("13800000000"), 5);
        Send(UserAccountSys.InitAccountSys, 0);
        Assert.False(Global_Variable.curr_account_isTel);
        Assert.True(Global_Variable.curr_account_isCard);
    }

    [Fact]
    public void ModifyNickEchoesTheNickAndRejectsAnEmptyOne()
    {
        Send(() => UserAccountSys.ModifyNick("小明"), 1);
        Assert.Equal(0, status);
        Assert.Equal(new[] { "小明" }, data);
        // An empty nick gives a nonzero status and null data, still with kind 1.
        Send(() => UserAccountSys.ModifyNick(""), 1);
        Assert.NotEqual(0, status);
        Assert.Null(data);
    }

    [Fact]
    public void BindingPhoneNumberEchoesThePhone()
    {
        Send(() => UserAccountSys.BindingPhoneNumber("13900000000"), 2);
        Assert.Equal(0, status);
        Assert.Equal(new[] { "13900000000" }, data);
    }

    [Fact]
    public void RealNameAuthenticationEchoesNameThenCard()
    {
        Send(() => UserAccountSys.RealNameAuthentication("李四", "110101199202021234"), 4);
        Assert.Equal(0, status);
        Assert.Equal(new[] { "李四", "110101199202021234" }, data);
    }

    [Fact]
    public void ChangePasswordSendsHashesAndChecksTheConfirmation()
    {
        Send(() => UserAccountSys.ChangePassword("new", "new", "old"), 3);
        Assert.Equal(0, status);
        // data[0] echoes the hashed new password, 32 characters long, not the plain text.
        Assert.Equal(MessageDate.JalrevexPwdMd5("new"), data[0]);
        Assert.Equal(32, data[0].Length);
        // A confirmation that differs from the new password gives a nonzero status, still with
        // kind 3.
        Send(() => UserAccountSys.ChangePassword("new", "other", "old"), 3);
        Assert.NotEqual(0, status);
    }

    [Fact]
    public void UnBindingPhoneNumberReadsTheReply()
    {
        Send(() => UserAccountSys.UnBindingPhoneNumber("13800000000"), 5);
        Assert.Equal(0, status);
        Send(() => UserAccountSys.UnBindingPhoneNumber(""), 5);
        Assert.NotEqual(0, status);
    }

    [Fact]
    public void WithNoServerEachCallReportsStatusOneAndTheNextUrlIsTried()
    {
        string live = Global_Variable.links_list.HttpUrl[0];
        // Nothing listens on a freshly probed port, so every request to it fails.
        string dead = "http://127.0.0.1:" + FreePort() + "/";
        Global_Variable.links_list.HttpUrl = new[] { dead };
        Action[] calls =
        {
            UserAccountSys.InitAccountSys,
            () => UserAccountSys.ModifyNick("n"),
            () => UserAccountSys.BindingPhoneNumber("1"),
            () => UserAccountSys.ChangePassword("a", "a", "b"),
            () => UserAccountSys.RealNameAuthentication("n", "c"),
            () => UserAccountSys.UnBindingPhoneNumber("1"),
        };
        // The calls are listed in reply-kind order, so index i is also the expected kind: init 0,
        // nick 1, bind 2, password 3, real name 4, unbind 5.
        for (int i = 0; i < calls.Length; i++)
        {
            Send(calls[i], i);
            Assert.Equal(1, status);
        }
        // The dead URL comes first and the live one second, so status 0 shows that a failed URL is
        // followed by the next one in the list.
        Global_Variable.links_list.HttpUrl = new[] { dead, live };
        Send(UserAccountSys.InitAccountSys, 0);
        Assert.Equal(0, status);
    }
}
