using UnityEngine;

/// <summary>
/// Notices for the platform shell that hosts the game. No shell runs here, so they are logged.
/// </summary>
public class PacketInfo
{
    public static void NoticeGameLoadFinish()
    {
        Debug.Log("PacketInfo: game load finished");
    }
}
