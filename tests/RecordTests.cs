/*
 * Feeds JSON into VoBase records through Unserialized and expects Serialized to give back exactly
 * the same text, so field order and number format must match. Other tests fix how nulls are
 * treated: maps drop null objects on read but keep a null set in code, while arrays and the string
 * map keep nulls. Missing, null or empty input leaves earlier values in place. The last two tests
 * check lookups by game id in the loaded config and the prefixed keys of LanguagePack.
 */
using Xunit;

public class RecordTests
{
    /// <summary>
    /// Mutates vo and returns its serialized text for exact comparison.
    /// </summary>
    static string RoundTrip(VoBase vo, string json)
    {
        vo.Unserialized(json);
        return vo.Serialized().ToString();
    }

    [Fact]
    public void AccountReplyRecordsRoundTrip()
    {
        // The records are listed in the same order as these JSON strings, one per index.
        string[] jsons = { "{\"tel\":1,\"card\":0}", "{\"utel\":\"138\"}", "{\"ucard\":\"44\",\"utname\":\"Li\"}", "{\"upwd\":\"ab\"}" };
        VoBase[] records =
        {
            new UserAccountSys.accountinit(), new UserAccountSys.bindingphone(), new UserAccountSys.realnameauthentication(), new UserAccountSys.changepwd()
        };
        for (int i = 0; i < records.Length; i++)
        {
            Assert.Equal(jsons[i], RoundTrip(records[i], jsons[i]));
        }
    }

    [Fact]
    public void ConfigRecordsAndNestedItemsRoundTrip()
    {
        string[] jsons =
        {
            "{\"dict\":{\"1\":{\"pnum\":4,\"dll\":\"a\",\"pic\":\"b\"},\"7\":{\"pnum\":2,\"dll\":\"c\",\"pic\":\"d\"}}}",
            "{\"dict\":{\"0\":\"x\",\"1\":\"y\"}}", "{\"lang\":\"zh\",\"dict\":{\"r_37\":\"W\"}}",
            "{\"dict\":[{\"id\":1,\"info\":\"a\",\"tips\":\"b\",\"icon\":1},{\"id\":2,\"info\":\"c\",\"tips\":\"d\",\"icon\":2}]}",
            "{\"HttpUrl\":[\"u1\",\"u2\"],\"TcpLinks\":[{\"url\":\"h\",\"port\":1}],\"PayUrl\":\"p\",\"CdnUrl\":\"c\"}",
            "{\"unick\":\"n\",\"bonus\":[{\"etype\":1,\"id\":2,\"val\":3,\"ele\":4}]}"
        };
        VoBase[] records = { new GameServerOther(), new LoadingTips(), new LangPack(), new MatchTabInfo(), new Links_List(), new UserAccountSys.modifynick() };
        for (int i = 0; i < records.Length; i++)
        {
            Assert.Equal(jsons[i], RoundTrip(records[i], jsons[i]));
        }
    }

    [Fact]
    public void NullEntriesDroppedByMapsKeptByArraysAndTabs()
    {
        GameServerOther other = new GameServerOther();
        // The null entry under "1" is dropped on read, leaving only key "2".
        other.Unserialized("{\"dict\":{\"1\":null,\"2\":{\"pnum\":3}}}");
        Assert.Equal(new[] { "2" }, other.dict.Keys);
        // A null put directly into the map is still written out as null.
        other.dict["1"] = null;
        Assert.Contains("\"1\":null", other.Serialized().ToString());

        MatchTabInfo tabs = new MatchTabInfo();
        tabs.Unserialized("{\"dict\":[null,{\"id\":5}]}");
        Assert.Null(tabs.dict[0]);
        Assert.Equal(5, tabs.dict[1].id);

        Links_List links = new Links_List();
        // A missing HttpUrl is written as null ahead of TcpLinks, and the null element inside
        // TcpLinks is kept.
        Assert.StartsWith("{\"HttpUrl\":null,\"TcpLinks\":[null,{", RoundTrip(links, "{\"TcpLinks\":[null,{}]}"));
        UserAccountSys.modifynick nick = new UserAccountSys.modifynick();
        nick.Unserialized("{\"bonus\":[null,{\"val\":9}]}");
        Assert.Null(nick.bonus[0]);
        Assert.Equal(9, nick.bonus[1].val);

        LoadingTips tips = new LoadingTips();
        // Unlike the object map above, this string map keeps the key with a null value.
        tips.Unserialized("{\"dict\":{\"a\":null}}");
        Assert.Null(tips.dict["a"]);
    }

    [Fact]
    public void MissingNullOrEmptyInputKeepsOldValues()
    {
        MatchTab tab = new MatchTab();
        tab.Unserialized("{\"id\":4,\"info\":\"a\",\"tips\":\"b\",\"icon\":6}");
        // The null "info" is ignored and "icon" becomes 7; the empty string then changes nothing,
        // so the result is id 4, info "a", tips "b", icon 7.
        tab.Unserialized("{\"info\":null,\"icon\":7}");
        tab.Unserialized("");
        Assert.Equal("{\"id\":4,\"info\":\"a\",\"tips\":\"b\",\"icon\":7}", tab.Serialized().ToString());

        MatchTabInfo tabs = new MatchTabInfo();
        // A new record with no list serializes its field as null.
        Assert.Equal("{\"dict\":null}", tabs.Serialized().ToString());
        tabs.Unserialized("{\"dict\":[{\"id\":1}]}");
        // Neither an explicit null nor an absent key clears the one-entry list read just before.
        tabs.Unserialized("{\"dict\":null}");
        tabs.Unserialized("{}");
        Assert.Single(tabs.dict);
    }

    [Fact]
    public void ExtraInfoOfLoadedConfigLookedUpByGameId()
    {
        TestScene.Ensure();
        // Values come from the config loaded by TestScene.Ensure: game id 2 exists there, while id
        // 9 does not and gives null.
        Assert.Equal("doudz", Global_Variable.GetGameExtraInfoByGameID(2).dll);
        Assert.Null(Global_Variable.GetGameExtraInfoByGameID(9));
    }

    [Fact]
    public void LanguagePackLooksUpPrefixedKeys()
    {
        // The global pack is swapped for a small one here and restored in finally, so later tests
        // see the loaded pack again.
        LangPack saved = Global_Variable.langPack;
        try
        {
            Global_Variable.langPack = new LangPack();
            Global_Variable.langPack.Unserialized("{\"dict\":{\"k\":\"K\",\"g_12\":\"G\",\"g_e_3\":\"GE\",\"r_4\":\"R\",\"r_e_5\":\"RE\"}}");
            Assert.Equal("K", LanguagePack.Tips("k"));
            // Each helper adds its own prefix before the lookup: "g_", "g_e_", "r_" or "r_e_"
            // followed by the number.
            Assert.Equal("G", LanguagePack.TipsGame(12));
            Assert.Equal("GE", LanguagePack.TipsGameError(3));
            Assert.Equal("R", LanguagePack.TipsRole(4));
            Assert.Equal("RE", LanguagePack.TipsRoleError(5));
            // A missing key comes back as the prefixed key itself, here "r_9".
            Assert.Equal("r_9", LanguagePack.TipsRole(9));
        }
        finally
        {
            Global_Variable.langPack = saved;
        }
    }
}
