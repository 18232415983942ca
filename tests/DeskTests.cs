/*
 * Tests Desk seating and how Desk forwards Global_Variable player events, recording every
 * OnPlayerChanged call in seen as "type:uid". AtDesk wraps most tests. It enters INDESK, loads a
 * four-seat desk and subscribes. Afterwards it resets the seats, unsubscribes, unloads and
 * restores the status, in that order, so that Reset still finds a desk. Desk.Self is the one
 * current desk: LoadGame replaces it, UnloadGame clears it, and only the current desk's seats get
 * forwarded events.
 */
using System.Collections.Generic;
using Xunit;

public class DeskTests
{
    readonly List<string> seen = new List<string>();

    void Record(Player p, PlayerChangedType type)
    {
        // For example "InDesk:101".
        seen.Add(type + ":" + p.Baseinfo.uid);
    }

    static Player NewPlayer(int uid)
    {
        Player p = new Player();
        p.Baseinfo.uid = uid;
        return p;
    }

    // A fresh 4-seat desk in INDESK; afterwards seats cleared, desk unloaded.
    void AtDesk(System.Action body)
    {
        SYSTEMSTATUS saved = Global_Variable.sys_status;
        Global_Variable.sys_status = SYSTEMSTATUS.INDESK;
        Desk.LoadGame(4);
        Desk.OnPlayerChanged += Record;
        try
        {
            body();
        }
        finally
        {
            Desk.Self.Reset();
            Desk.OnPlayerChanged -= Record;
            Desk.UnloadGame();
            Global_Variable.sys_status = saved;
        }
    }

    [Fact]
    public void PlayersSitAndLeaveThroughPlayerArr()
    {
        AtDesk(() =>
        {
            Desk first = Desk.Self;
            // Loading again while a desk is loaded makes a new desk with the new seat count.
            Desk.LoadGame(3);
            Assert.NotSame(first, Desk.Self);
            Assert.Equal(3, Desk.Self.DeskPlayerNum);
            Desk._PlayerArr seats = Desk.Self.PlayerArr;
            // Clearing a seat that is already empty raises nothing.
            seats[0] = null;
            Player a = NewPlayer(101);
            seats[2] = a;
            // A player whose uid is already in the seat is ignored. The first object stays, and no
            // second InDesk is raised.
            seats[2] = NewPlayer(101);
            Assert.Same(a, seats[2]);
            Assert.Equal(2, a.playerIndex);
            seats[2] = NewPlayer(102);
            seats[1] = NewPlayer(103);
            seats[2] = null;
            Assert.Null(seats[2]);
            Desk.Self.Reset();
            // Trace: 101 sits in seat 2, and 102 takes that seat, raising only InDesk:102. Then
            // 103 sits in seat 1. Clearing seat 2 raises OutDesk:102, and Reset raises OutDesk:103
            // for the one seat still filled.
            Assert.Equal(new[] { "InDesk:101", "InDesk:102", "InDesk:103", "OutDesk:102", "OutDesk:103" }, seen);
        });
        // The UnloadGame in AtDesk leaves no current desk.
        Assert.Null(Desk.Self);
    }

    [Fact]
    public void PlayerIndexCountsFromOwnSeat()
    {
        Desk.LoadGame(4);
        Desk.Self.MySite = 1;
        // Seats count forward from one's own seat. With MySite 1, seat 3 is two seats on, and seat
        // 1 itself is 0.
        Assert.Equal(2, Desk.Self.GetPlayerIndex(3));
        Assert.Equal(0, Desk.Self.GetPlayerIndex(1));
        // MySite 4 is not a seat of a four-seat desk, so the lookup gives -1.
        Desk.Self.MySite = 4;
        Assert.Equal(-1, Desk.Self.GetPlayerIndex(0));
        Desk.UnloadGame();
    }

    [Fact]
    public void GlobalPlayerEventsReachDeskOnlyInDesk()
    {
        AtDesk(() =>
        {
            Player seated = NewPlayer(201);
            Desk.Self.PlayerArr[0] = seated;
            Player update = new Player { jifen = 5, rank = 6, state = 7, currCritVal = 8 };
            update.Baseinfo.uid = 201;
            Global_Variable.OnPlayerInfoReady(update);
            // The ready event makes the seated player share the update's Baseinfo object instead
            // of copying its fields.
            Assert.Same(update.Baseinfo, seated.Baseinfo);
            Global_Variable.OnUpdatePlayerInfo(update);
            Global_Variable.OnUpdatePlayerRank(update);
            Assert.Equal(new[] { 5, 6, 7 }, new[] { seated.jifen, seated.rank, seated.state });
            Global_Variable.OnUpdatePlayerRankInGame(update);
            Global_Variable.OnPlayerInfoReconnect(update);
            // Uid 299 is not seated, so this update raises nothing.
            Global_Variable.OnUpdatePlayerCrit(NewPlayer(299));
            Global_Variable.OnUpdatePlayerCrit(update);
            Assert.Equal(8, seated.currCritVal);
            Assert.Equal(new[] { "InDesk:201", "Ready:201", "UpdateInfo:201", "UpdateRank:201", "UpdateRankInGame:201",
                "Reconnet:201", "UpdateCrit:201" }, seen);

            // Outside INDESK, the crit value still reaches the seated player. Neither that update
            // nor seating 202 adds to seen, which stays at seven entries.
            Global_Variable.sys_status = SYSTEMSTATUS.INGAME;
            update.currCritVal = 9;
            Global_Variable.OnUpdatePlayerCrit(update);
            Desk.Self.PlayerArr[1] = NewPlayer(202);
            Assert.Equal(9, seated.currCritVal);
            Assert.Equal(7, seen.Count);
        });
    }

    [Fact]
    public void DroppedSeatsNoLongerHearGlobalEvents()
    {
        AtDesk(() =>
        {
            Desk.Self.PlayerArr[0] = NewPlayer(401);
            // Reloading drops the first desk along with its seat, so player 401 now sits only on
            // the new desk.
            Desk.LoadGame(4);
            Desk.Self.PlayerArr[0] = NewPlayer(401);
            // Only the current desk forwards the event, so one UpdateInfo:401 appears, not two.
            Global_Variable.OnUpdatePlayerInfo(NewPlayer(401));
            Assert.Equal(new[] { "InDesk:401", "InDesk:401", "UpdateInfo:401" }, seen);
            Desk.UnloadGame();
            // With no desk loaded, the event must pass without an exception.
            Global_Variable.OnUpdatePlayerInfo(NewPlayer(401));
            // The desk is reloaded so that the Reset in AtDesk's cleanup has a desk to work on.
            Desk.LoadGame(4);
        });
    }

    [Fact]
    public void NickReplyOfType2FillsEmptyNicksFromSavedNames()
    {
        AtDesk(() =>
        {
            Player unnamed = NewPlayer(301);
            Player named = NewPlayer(302);
            named.Baseinfo.nick = "Bob";
            Desk.Self.PlayerArr[0] = unnamed;
            Desk.Self.PlayerArr[1] = named;
            Global_Variable.SaveNickName("301", "Al");
            // A second save under the same uid replaces the first name.
            Global_Variable.SaveNickName("301", "Ann");
            Global_Variable.SaveNickName("302", "Cy");
            Assert.Equal("", Global_Variable.GetNickName("399"));
            // Only reply type 2 fills nicks; type 1 leaves the empty nick as it was.
            Global_Variable.onHttpGetNick(1);
            Assert.Equal("", unnamed.Baseinfo.nick);
            Global_Variable.onHttpGetNick(2);
            // The shared static dictionary is cleaned before the asserts, so a failing assert
            // cannot leave these entries behind.
            Global_Variable.userNickDic.Remove("301");
            Global_Variable.userNickDic.Remove("302");
            Assert.Equal("Ann", unnamed.Baseinfo.nick);
            // A nick that is already set is kept even though a name was saved for it. Only the
            // player whose nick was filled raises GetName.
            Assert.Equal("Bob", named.Baseinfo.nick);
            Assert.Equal(new[] { "InDesk:301", "InDesk:302", "GetName:301" }, seen);
        });
    }
}
