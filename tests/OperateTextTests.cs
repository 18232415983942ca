/*
 * Checks Operate_Text file handling. Text files are written, replaced and appended. The local
 * account list is kept in memory and on disk. Textures are saved under DLTexturePath, read back
 * and registered with Engine001's asset manager. Test images are random RGBA pixels, encoded to
 * PNG with StbImageWriteSharp and loaded into a Texture2D.
 */
using System.IO;
using System.Linq;
using StbImageWriteSharp;
using UnityEngine;
using Xunit;

public class OperateTextTests
{
    static Texture2D Image(int size)
    {
        byte[] pixels = new byte[size * size * 4];
        // A fixed seed gives the same pixels on every run.
        new System.Random(1).NextBytes(pixels);
        MemoryStream png = new MemoryStream();
        new ImageWriter().WritePng(pixels, size, size, ColorComponents.RedGreenBlueAlpha, png);
        Texture2D texture = new Texture2D(1, 1);
        texture.LoadImage(png.ToArray());
        return texture;
    }

    [Fact]
    public void TextIsWrittenReplacedAndAppended()
    {
        TestScene.Ensure();
        string file = Application.persistentDataPath + "/optext/sub/notes.txt";
        // Appending to a missing file fails with -1 and creates nothing. Reading the missing file
        // gives null bytes and an empty string.
        Assert.Equal(-1, Operate_Text.WriteFile(file, "x", IO_Type.APPEND, File_Type.STRING));
        Assert.False(File.Exists(file));
        Assert.Null(Operate_Text.GetFileData(file));
        Assert.Equal("", Operate_Text.GetFile(file));
        // Replace creates the file, including its missing folders, and returns 1.
        Assert.Equal(1, Operate_Text.WriteFile(file, "old", IO_Type.REPLACE, File_Type.STRING));
        // The JSON and XML types write the text unchanged, just like STRING.
        Assert.Equal(1, Operate_Text.WriteFile(file, "{\"a\":", IO_Type.REPLACE, File_Type.JSON));
        Assert.Equal(1, Operate_Text.WriteFile(file, "\"é\"}", IO_Type.APPEND, File_Type.XML));
        Assert.Equal("{\"a\":\"é\"}", Operate_Text.GetFile(file));
        // The 9 characters take 10 bytes because é is two bytes in UTF-8, so the data holds UTF-8
        // with no BOM.
        Assert.Equal(10, Operate_Text.GetFileData(file).Length);
    }

    [Fact]
    public void LocalAccountsKeepNamedFirstGuestLast()
    {
        TestScene.Ensure();
        AccountList saved = Global_Variable.account;
        Global_Variable.account = null;
        try
        {
            Account ann = new Account { uname = "ann" };
            Operate_Text.Deal_LocalAccount(ann);
            Assert.Same(ann, Global_Variable.account.GetLastLogin());
            // The first saved account creates the list and stamps it with the device identifier.
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, Global_Variable.account.onlystr);
            Operate_Text.Deal_LocalAccount(new Account { uname = "g", lqd = 1 });
            Operate_Text.Deal_LocalAccount(new Account { uname = "bob" });
            Account ann2 = new Account { uname = "ann" };
            // A second account with an existing name is stored only once, and it becomes the last
            // login.
            Operate_Text.Deal_LocalAccount(ann2);
            Assert.Same(ann2, Global_Variable.account.GetLastLogin());

            AccountList file = new AccountList();
            file.Unserialized(Operate_Text.GetFile(Global_Variable.AccountPath));
            // Read back from the file, the named accounts come before the guest.
            Assert.Equal(new[] { "ann", "bob", "g" }, file.accountlist.Select(a => a.uname));
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, file.onlystr);
        }
        finally
        {
            Global_Variable.account = saved;
            // The file is deleted so later tests start with no account file.
            File.Delete(Global_Variable.AccountPath);
        }
    }

    [Fact]
    public void TexturesAreSavedReadBackAndRegistered()
    {
        TestScene.Ensure();
        string path = Global_Variable.DLTexturePath + "optest_noise.png";
        Operate_Text.SaveTexture("optest_noise.png", Image(64));
        Assert.True(File.Exists(path));
        Assert.Equal(64, Operate_Text.GetTextureFromLocal(path).width);

        Operate_Text.GetTexture("optest_noise.png");
        Assert.Equal(64, Engine001.Instance.assetMgrIO.GetTexture("optest_noise.png").height);
        // A name with no file behind it registers nothing.
        Operate_Text.GetTexture("optest_missing.png");
        Assert.Null(Engine001.Instance.assetMgrIO.GetTexture("optest_missing.png"));

        Operate_Text.SaveTexture("optest_noise.png", Image(2));
        // Saving a 2-pixel image under the same name leaves no file at that path.
        Assert.False(File.Exists(path));

        Texture2D asset = Image(3);
        Resources.Add("optest/asset", asset);
        // A path with no file behind it is looked up in Resources, under its name without .png.
        Assert.Same(asset, Operate_Text.GetTextureFromLocal("optest/asset.png"));
    }
}
