/*
 * Checks BitHelper's byte packing of engine value types, the Config version table, the
 * platform-dependent data paths, and GameConfig's IP and text output. Tests that change
 * Config.Ver_Local or Application.platform restore them in finally blocks.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// Three leading zero bytes make every reader start at offset 3, so a reader that ignores its
    /// offset fails.
    /// </summary>
    static byte[] At3(byte[] data)
    {
        return new byte[3].Concat(data).ToArray();
    }

    [Fact]
    public void BitHelperPacksAndUnpacks()
    {
        Vector2 v2 = new Vector2(1.5f, -2f);
        Vector3 v3 = new Vector3(3f, 4.25f, -5f);
        Vector4 v4 = new Vector4(6f, 7f, 8.5f, -9f);
        Assert.Equal(v2, BitHelper.ToVector2(At3(BitHelper.getBytes(v2)), 3));
        Assert.Equal(v3, BitHelper.ToVector3(At3(BitHelper.getBytes(v3)), 3));
        Assert.Equal(v4, BitHelper.ToVector4(At3(BitHelper.getBytes(v4)), 3));

        Bounds b = new Bounds(v3, new Vector3(1f, 2f, 3f));
        byte[] bb = BitHelper.getBytes(b);
        // The bytes after the first twelve equal the packed size, so the size follows the first
        // twelve bytes of a packed Bounds.
        Assert.Equal(BitHelper.getBytes(b.size), bb.Skip(12).ToArray());
        Assert.Equal(b, BitHelper.ToBounds(At3(bb), 3));

        byte[] cb = BitHelper.getBytes(new Color32(1, 2, 3, 4));
        // Alpha is written first, then red, green and blue; the reader turns the bytes back into
        // r, g, b, a.
        Assert.Equal(new byte[] { 4, 1, 2, 3 }, cb);
        Color32 c = BitHelper.ToColor32(At3(cb), 3);
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { c.r, c.g, c.b, c.a });
    }

    [Fact]
    public void LocalVersionIsFixedAtFirstRead()
    {
        string saved = Config.Ver_Local;
        try
        {
            string[] keys = { "hall", "config", "guangdmj", "doudz", "errmj" };
            // The five keys come back in this order.
            Assert.Equal(keys, Config.LocalVersion.Keys);
            Assert.All(Config.LocalVersion.Values, v => Assert.Equal(saved, v));
            Config.Ver_Local = "9999";
            // Changing Ver_Local after the first read leaves the table unchanged, because its
            // values are taken only once.
            Assert.Equal(saved, Config.LocalVersion["hall"]);
        }
        finally
        {
            Config.Ver_Local = saved;
        }
    }

    [Fact]
    public void DataPathsFollowThePlatform()
    {
        RuntimePlatform saved = Application.platform;
        string data = Application.persistentDataPath;
        string win = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        string game = "/jalrevex_game/" + Global_Variable.Apkid + "/";
        string sp = "/jalrevexdata" + Global_Variable.GameSP + "/";
        try
        {
            Application.platform = RuntimePlatform.Android;
            // Android, iPhone and Linux players base GameDataPath on persistentDataPath, while the
            // Windows player uses the local application data folder. The Windows editor uses that
            // folder for DLTexturePath and Path too.
            Assert.Equal(data + game, Config.GameDataPath);
            // On Android, the account file sits under a fixed sdcard folder instead of
            // persistentDataPath.
            Assert.Equal("/mnt/sdcard" + sp + "account/Account", Global_Variable.AccountPath);
            Application.platform = RuntimePlatform.WindowsEditor;
            Assert.Equal(win + game + "downloadRes/", Global_Variable.DLTexturePath);
            Assert.Equal(win + sp, Global_Variable.Path);
            Application.platform = RuntimePlatform.WindowsPlayer;
            Assert.Equal(win + game, Config.GameDataPath);
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.Equal(data + game, Config.GameDataPath);
            Assert.Equal(data + sp, Global_Variable.Path);
            Application.platform = RuntimePlatform.LinuxPlayer;
            Assert.Equal(data + game, Config.GameDataPath);
        }
        finally
        {
            Application.platform = saved;
        }
    }

    [Fact]
    public void GameConfigGivesIpFromLowByteAndJsonText()
    {
        GameConfig config = new GameConfig("mj", 0x0101A8C0, 8080, 4, "k", 9, 3, "pic", 1);
        // Convert2IP reads the low byte first: 0x0101A8C0 gives C0, A8, 01, 01, which is
        // 192.168.1.1. This is the reverse of IntToIp's byte order.
        Assert.Equal(new[] { "192.168.1.1" }, config.Convert2IP());
        // The text holds ip as its decimal value, 16885952, and only six of the fields; 9, "pic"
        // and 1 do not appear.
        Assert.Equal("{\"gameName\":\"mj\",\"ip\":16885952,\"port\":8080,\"maxPlayerNum\":4,\"gameKey\":\"k\",\"serverID\":3}",
            config.ToString());
    }
}
