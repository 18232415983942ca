using UnityEngine;

/// <summary>
/// A mahjong tile. Show sets its value and suit and shows it; a press is handed on through
/// OnMjClick.
/// </summary>
public class Majiang : MonoBehaviour
{
    public static event MjClick OnMjClick;

    protected sbyte paiVal;
    protected sbyte huase;

    public sbyte PaiVal
    {
        get { return paiVal; }
    }

    public sbyte Huase
    {
        get { return huase; }
    }

    /// <summary>
    /// Reflects only this object's own active flag, like PokerMini.Visible.
    /// </summary>
    public bool Visible
    {
        get { return gameObject.activeSelf; }
    }

    public void Show(sbyte val, sbyte hua)
    {
        paiVal = val;
        huase = hua;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Sent by NGUI on a touch, and by TestGameAI; a press (way 0) is handed on.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (isPressed && OnMjClick != null)
            OnMjClick(this, 0);
    }
}
