/// <summary>
/// A player at the desk; Baseinfo holds who it is and is swapped whole when the server updates it.
/// </summary>
public class Player
{
    public _Baseinfo Baseinfo = new _Baseinfo();
    public sbyte playerIndex;
    public int jifen;
    public int rank;
    public int state;
    public int currCritVal;

    public class _Baseinfo
    {
        public int uid;
        public string nick = string.Empty;
    }
}
