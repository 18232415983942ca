/*
 * Keeps one current desk as a static singleton, created by LoadGame and dropped by UnloadGame,
 * holding the seat count, the local seat and an array of seated players. The nested player array
 * subscribes to Global_Variable's player events when built, copies incoming data onto the seated
 * player with the matching uid, and reports each change through SetPlayerChanged, which raises
 * OnPlayerChanged only while the system status is INDESK. Because the handlers reach the desk
 * through the static self, an array must be unsubscribed with RemoveEvents before its desk is
 * discarded. BaomingCompelet just stores the seven values given to its constructor.
 */
using System.Collections.Generic;

public class Desk
{
    public static event Event_DeskPlayerChanged OnPlayerChanged;
    public static event Event_DeskChanged OnDeskChanged;
    public static event Event_EnterDeskCompleted OnEnterDesk;

    public int DeskPlayerNum = 4;
    /// <summary>
    /// The local player's seat number, compared against in GetPlayerIndex; it is never set in this
    /// class.
    /// </summary>
    public sbyte MySite;
    public _PlayerArr PlayerArr;
    public Player playerSelf;

    /// <summary>
    /// Private so the only way to get a desk is LoadGame, which keeps Self pointing at a single
    /// instance.
    /// </summary>
    private Desk(int pnum)
    {
        DeskPlayerNum = pnum;
        PlayerArr = new _PlayerArr(pnum);
        playerSelf = new Player();
    }

    private static  Desk self = null;
    public static Desk Self
    {
        get {
            return self;
        }
        
    }
    /// <summary>
    /// Any previous desk is torn down first; without RemoveEvents its array would stay subscribed
    /// to the static events and keep reacting to player updates after being replaced.
    /// </summary>
    public static void LoadGame(int playerNum) {
        if (self != null)
        {
            self.DeskPlayerNum = playerNum;
            self.PlayerArr.RemoveEvents();
            self.PlayerArr = null;
            self.playerSelf = null;
            self = null;
        }
        // Self is null only briefly here; a handler firing in between would fail when it calls
        // self.SetPlayerChanged.
        self = new Desk(playerNum);
    }
    public static void UnloadGame()
    {
        if (self != null)
        {
            // After this Self returns null, so any later event reaching an array still subscribed
            // would fail on self.
            self.DeskPlayerNum = 4;
            self.PlayerArr.RemoveEvents();
            self.PlayerArr = null;
            self.playerSelf = null;
            self = null;
        }
    }

    /// <summary>
    /// Turns an absolute seat into a position relative to the local player, who maps to 0; this
    /// equals (site - MySite + N) % N.
    /// </summary>
    public sbyte GetPlayerIndex(sbyte site)
    { //site:第几个进来的人 site 0 - n
        // Adding the seat count keeps siteTmp - i non-negative for every i below N, so % never
        // sees a negative operand. Example: N = 4, MySite = 1, site = 3 gives siteTmp 7; i = 0, 1,
        // 2 yield 3, 2, 1, so the result is 2.
        int siteTmp = site + DeskPlayerNum;
        for (sbyte i = 0; i < DeskPlayerNum; i++)
        {
            if (((siteTmp - i) % DeskPlayerNum) == MySite)  //求得与自己的MySite相对应的index
                return i;
        }
        // Reached only when MySite lies outside 0..N-1.
        return -1;
    }

    /// <summary>
    /// Outside the INDESK status, changes are dropped silently rather than queued.
    /// </summary>
    public void SetPlayerChanged(Player p, PlayerChangedType type)
    {
        if (Global_Variable.sys_status == SYSTEMSTATUS.INDESK)
            if (OnPlayerChanged != null)
                OnPlayerChanged(p, type);
    }

    public void EnterDesk(int ret)
    {
        if (OnEnterDesk != null)
            OnEnterDesk(ret);
    }

    /// <summary>
    /// Goes through the indexer, so every occupied seat raises OutDesk before it is cleared.
    /// </summary>
    public void Reset() {
        for (int i = 0; i < DeskPlayerNum; i++)
            PlayerArr[i] = null;
    }

    public class _PlayerArr
    {
        private Player[] parr;
        public _PlayerArr(int num)
        {
            parr = new Player[num];

            // These static events hold references to this array, keeping it alive and active until
            // RemoveEvents runs.
            Global_Variable.event_HttpGetUserNick += new Event_HttpGetUserNick(Onevent_HttpGetUserNick);

            Global_Variable.event_PlayerInfoReady += new Event_UpdatePlayerInfo(Onevent_PlayerInfoReady);
            Global_Variable.event_UpdatePlayerInfo += new Event_UpdatePlayerInfo(Onevent_UpdatePlayerInfo);
            Global_Variable.event_UpdatePlayerRank += new Event_UpdatePlayerInfo(Onevent_UpdatePlayerRank);
            Global_Variable.event_UpdatePlayerRankInGame += new Event_UpdatePlayerInfo(Onevent_UpdatePlayerRankInGame);
            Global_Variable.event_UpdatePlayerCrit += new Event_UpdatePlayerInfo(Onevent_UpdatePlayerCrit);
            Global_Variable.event_PlayerInfoReconnect += new Event_UpdatePlayerInfo(Onevent_PlayerInfoReconnect);

        }

        /// <summary>
        /// Undoes the constructor's subscriptions when the desk drops this array.
        /// </summary>
        public void RemoveEvents()
        {
            // Removal works with fresh delegate objects because delegates compare equal when they
            // point at the same method on the same target instance.
            Global_Variable.event_HttpGetUserNick -= new Event_HttpGetUserNick(Onevent_HttpGetUserNick);

            Global_Variable.event_PlayerInfoReady -= new Event_UpdatePlayerInfo(Onevent_PlayerInfoReady);
            Global_Variable.event_UpdatePlayerInfo -= new Event_UpdatePlayerInfo(Onevent_UpdatePlayerInfo);
            Global_Variable.event_UpdatePlayerRank -= new Event_UpdatePlayerInfo(Onevent_UpdatePlayerRank);
            Global_Variable.event_UpdatePlayerRankInGame -= new Event_UpdatePlayerInfo(Onevent_UpdatePlayerRankInGame);
            Global_Variable.event_UpdatePlayerCrit -= new Event_UpdatePlayerInfo(Onevent_UpdatePlayerCrit);
            Global_Variable.event_PlayerInfoReconnect -= new Event_UpdatePlayerInfo(Onevent_PlayerInfoReconnect);
        }
        private void Onevent_HttpGetUserNick(Dictionary<string, string> dic, int type)
        {
            // Only type 2 is handled; other types are ignored. Players whose nick is already
            // non-empty are left untouched.
            if (type == 2)
            {
                foreach (var p in parr)
                {
                    if (p != null && p.Baseinfo.nick.Length == 0)
                    {
                        p.Baseinfo.nick = Global_Variable.GetNickName(p.Baseinfo.uid.ToString());
                        self.SetPlayerChanged(p, PlayerChangedType.GetName);
                    }
                }
            }
        }

        private void Onevent_PlayerInfoReady(Player p)
        {
            foreach (var it in parr)
            {
                if (it != null && it.Baseinfo.uid == p.Baseinfo.uid)
                {
                    // Base info is replaced by reference, not copied field by field, so the seated
                    // player shares it with the incoming object.
                    it.Baseinfo = p.Baseinfo;
                    self.SetPlayerChanged(it, PlayerChangedType.Ready);
                }
            }
            
        }

        private void Onevent_UpdatePlayerInfo(Player p)
        {
            foreach (var it in parr)
            {
                if (it != null && it.Baseinfo.uid == p.Baseinfo.uid)
                {
                    it.Baseinfo = p.Baseinfo;
                    self.SetPlayerChanged(it, PlayerChangedType.UpdateInfo);
                }
            }
        }

        private void Onevent_UpdatePlayerRank(Player p)
        {
            foreach (var it in parr)
            {
                if (it != null && it.Baseinfo.uid == p.Baseinfo.uid)
                {
                    // Unlike the base-info handlers, only score, rank and state are copied; base
                    // info stays as it was.
                    it.jifen = p.jifen;
                    it.rank = p.rank;
                    it.state = p.state;
                    self.SetPlayerChanged(it, PlayerChangedType.UpdateRank);
                }
            }
        }

        private void Onevent_UpdatePlayerRankInGame(Player p)
        {
            foreach (var it in parr)
            {
                if (it != null && it.Baseinfo.uid == p.Baseinfo.uid)
                {
                    it.jifen = p.jifen;
                    it.rank = p.rank;
                    it.state = p.state;
                    self.SetPlayerChanged(it, PlayerChangedType.UpdateRankInGame);
                }
            }
        }

        private void Onevent_UpdatePlayerCrit(Player p)
        {
            foreach (var it in parr)
            {
                if (it != null && it.Baseinfo.uid == p.Baseinfo.uid)
                {
                    it.currCritVal = p.currCritVal;
                    self.SetPlayerChanged(it, PlayerChangedType.UpdateCrit);
                }
            }
        }

        private void Onevent_PlayerInfoReconnect(Player p)
        {
            foreach (var it in parr)
            {
                if (it != null && it.Baseinfo.uid == p.Baseinfo.uid)
                {
                    it.Baseinfo = p.Baseinfo;
                    self.SetPlayerChanged(it, PlayerChangedType.Reconnet);
                }
            }
        }

        /// <summary>
        /// Indexes straight into the fixed array, so an index outside 0..N-1 throws.
        /// </summary>
        public Player this[int index]
        {
            get { return parr[index]; }
            set
            {
                // A player is stored only when the seat is empty or holds a different uid;
                // assigning the same uid again changes nothing and raises no event.
                if (value != null && (parr[index] == null || parr[index].Baseinfo.uid != value.Baseinfo.uid))
                {
                    parr[index] = value;
                    // The seat index is stamped onto the player so it knows where it sits.
                    parr[index].playerIndex = (sbyte)index;

                    self.SetPlayerChanged(value, PlayerChangedType.InDesk);
                }
                else if (value == null && parr[index] != null)
                {
                    // The event is raised before the slot is cleared, so listeners still see the
                    // leaving player in the array.
                    self.SetPlayerChanged(parr[index], PlayerChangedType.OutDesk);
                    parr[index] = value;
                }
            }
        }
    }
}

public class BaomingCompelet
{
    public int ret;
    public byte type;
    public int match_id;
    public int match_index;
    public int U_Bs_index;
    public int U_Bs_R_index;
    public int bmcaseid;
    
    public BaomingCompelet(int ret, byte type,int match_id,int match_index, int U_Bs_index,int U_Bs_R_index,int bmcaseid) {
        this.ret = ret;
        this.type = type;
        this.match_id = match_id;
        this.match_index = match_index;
        this.U_Bs_index = U_Bs_index;
        this.U_Bs_R_index = U_Bs_R_index;
        this.bmcaseid = bmcaseid;
    }
}
