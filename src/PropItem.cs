/// <summary>
/// A prop item of the match, such as a throwable one.
/// </summary>
public class PropItem
{
    public int itemid;
}
