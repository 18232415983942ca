using System.Collections.Generic;

/// <summary>
/// The current match; keeps how many of each throwable item the player has in it.
/// </summary>
public class MatchInfo
{
    public Dictionary<int, int> throwNum = new Dictionary<int, int>();

    public void SaveThrowNum(int itemid, int num)
    {
        throwNum[itemid] = num;
    }
}
