using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTheConfigRecords()
    {
        TestScene.Ensure();
        Assert.NotNull(Global_Variable.links_list);
        Assert.Equal("万", Global_Variable.langPack.GetString("r_37"));
    }
}
