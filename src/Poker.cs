/// <summary>
/// The full-size card, shown and moved as PokerMini does.
/// </summary>
public class Poker : PokerMini
{
}
