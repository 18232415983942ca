/// <summary>
/// The item a player used, as Global_Variable.OnUsePropItem hands it on.
/// </summary>
public class ThrowItem
{
}
