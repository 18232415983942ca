/*
 * Checks static helpers of Global_Variable, imported with using static: rounding, unit formatting,
 * IP and timestamp conversion, day-change tracking, the prop-item store, account lookups and the
 * platform code. Tests that change shared statics either restore them in finally blocks or remove
 * what they added.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Global_Variable;

public class GlobalVariableTests
{
    [Fact]
    public void SuperRoundTakesMidpointsAwayFromZero()
    {
        // 2.25 is exact in float. Rounding half to even would give 2.2 here, and 2 for 2.5;
        // rounding away from zero gives 2.3 and 3.
        Assert.Equal(2.3f, SuperRound(2.25f, 1));
        Assert.Equal(-2.3f, SuperRound(-2.25f, 1));
        Assert.Equal(3f, SuperRound(2.5f, 0));
    }

    [Fact]
    public void Int2StrUsesLanguagePackUnits()
    {
        LangPack saved = langPack;
        try
        {
            langPack = new LangPack();
            // Keys r_37 and r_38 supply the unit texts for ten thousand and a hundred million.
            langPack.Unserialized("{\"dict\":{\"r_37\":\"W\",\"r_38\":\"Y\"}}");
            Assert.Equal("99999", Int2Str(99999));
            // Plain digits are kept up to 99999. From 100000, the value is scaled and shown with
            // at most one decimal: 123456/10000 gives 12.3, and 250000000/100000000 gives 2.5.
            Assert.Equal("10W", Int2Str(100000));
            Assert.Equal("12.3W", Int2Str(123456));
            Assert.Equal("2.5Y", Int2Str(250000000));
        }
        finally
        {
            langPack = saved;
        }
    }

    [Fact]
    public void IntToIpReadsLow32BitsHighByteFirst()
    {
        // 3232235777 = 192·2^24 + 168·2^16 + 1·2^8 + 1. Adding 2^32 changes nothing, so the higher
        // bits are dropped.
        Assert.Equal("192.168.1.1", IntToIp(3232235777));
        Assert.Equal("192.168.1.1", IntToIp(3232235777 + (1L << 32)));
    }

    [Fact]
    public void StampsConvertToLocalTimeAndNewDatesAreReported()
    {
        DateTime utc = new DateTime(1970, 1, 2, 1, 1, 1, DateTimeKind.Utc);
        // 90061 = 86400 + 3600 + 60 + 1 seconds after the epoch, converted to local time.
        Assert.Equal(utc.ToLocalTime(), StampToDateTime(90061));

        int stamp = 1700000000;
        DateTime local = StampToDateTime(stamp);
        // This moves the stamp to local noon of its day, so one hour later and one day earlier
        // stay clear of midnight.
        stamp += (12 - local.Hour) * 3600 - local.Minute * 60 - local.Second;
        // currDateTime is private, so it is reset through reflection. With it at its default
        // value, the first call reports no change.
        typeof(Global_Variable).GetField("currDateTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new DateTime());
        Assert.False(IsAnotherDay(stamp - 86400));
        // Each call compares with the day last seen and then stores the new day. Going back a day
        // counts as a change too.
        Assert.True(IsAnotherDay(stamp));
        Assert.False(IsAnotherDay(stamp + 3600));
        Assert.True(IsAnotherDay(stamp - 86400));
    }

    [Fact]
    public void SavePropItemResetsThrowNumInCurrentMatch()
    {
        // Reading CurrMatchInfo after setting it to null still yields an object, so the test
        // starts from a fresh match record.
        CurrMatchInfo = null;
        CurrMatchInfo.SaveThrowNum(77, 5);
        PropItem item = new PropItem { itemid = 77 };
        SavePropItem(901, new PropItem { itemid = 78 });
        SavePropItem(901, item);
        Assert.Same(item, GetPropItemByIndex(901));
        Assert.Null(GetPropItemByIndex(902));
        // Saving an item resets the stored throw count for its itemid, here from 5 to 0. The later
        // save under the same index replaced the earlier item.
        Assert.Equal(0, CurrMatchInfo.throwNum[77]);
        propItemDic.Remove(901);
        CurrMatchInfo = null;
    }

    [Fact]
    public void AccountLookupsAndUuidReadTheStoredList()
    {
        AccountList saved = account;
        string device = SystemInfo.deviceUniqueIdentifier;
        try
        {
            account = null;
            Assert.Null(GetAccountByUname("amy"));
            Assert.Null(GetGuestAccount());
            Assert.Equal(device, UUID);
            Account amy = new Account { uname = "amy" };
            Account guest = new Account { uname = "g", lqd = 1 };
            account = new AccountList { accountlist = new List<Account> { amy, guest, new Account { uname = "amy", lqd = 1 } }, onlystr = "" };
            // The first exact name match wins over the later duplicate, and a prefix does not
            // match. The guest is the first entry with lqd 1.
            Assert.Same(amy, GetAccountByUname("amy"));
            Assert.Null(GetAccountByUname("am"));
            Assert.Same(guest, GetGuestAccount());
            // An empty onlystr falls back to the device identifier, as does having no list at all.
            Assert.Equal(device, UUID);
            account.onlystr = "dev-1";
            Assert.Equal("dev-1", UUID);
        }
        finally
        {
            account = saved;
        }
    }

    [Fact]
    public void MachSendsPlatformNumberButEightForOsxEditor()
    {
        RuntimePlatform saved = Application.platform;
        try
        {
            Application.platform = RuntimePlatform.OSXEditor;
            // Android comes out as 11; only OSXEditor is mapped to 8.
            Assert.Equal(8, Mach);
            Application.platform = RuntimePlatform.Android;
            Assert.Equal(11, Mach);
        }
        finally
        {
            Application.platform = saved;
        }
    }
}
