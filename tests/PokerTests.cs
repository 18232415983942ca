/*
 * Builds card objects with a "root" child holding three sprites named back, paival and dahua, then
 * checks how PokerMini.Show sets sprite names, sizes, depths and visibility, and how Poker.Move
 * either jumps or tweens to its target. Card<T> is public because ResHelperTests reuses it to
 * build card prefabs.
 */
using UnityEngine;
using Xunit;

public class PokerTests
{
    /// <summary>
    /// The sprites are created before the component is added, so anything the component looks up
    /// when it is added already exists.
    /// </summary>
    public static T Card<T>() where T : PokerMini
    {
        GameObject go = new GameObject("card");
        Transform root = new GameObject("root").transform;
        root.parent = go.transform;
        foreach (string n in new string[] { "back", "paival", "dahua" })
            TestScene.Child<UISprite>(root, n);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Results follow hierarchy order, so index 0 is "back", 1 is "paival" (the value sprite) and 2
    /// is "dahua" (the suit sprite).
    /// </summary>
    static UISprite[] Sprites(PokerMini card)
    {
        return card.GetComponentsInChildren<UISprite>();
    }

    [Fact]
    public void ShowSetsFaceValueAndSuitSprites()
    {
        TestScene.Ensure();
        PokerMini card = Card<PokerMini>();
        UISprite[] s = Sprites(card);
        UISprite val = s[1];
        // A nonzero first argument shows the face: a red ace is expected as "1-red" with suit
        // sprite "hong", at 28 by 30.
        card.Show(33, PK_Hua.h_Hong, PK_Val.v_A, 0);
        Assert.Equal("face", s[0].spriteName);
        Assert.Equal("hong", s[2].spriteName);
        Assert.Equal("1-red", val.spriteName);
        Assert.True(val.enabled && s[2].enabled);
        Assert.Equal(new int[] { 28, 30 }, new int[] { val.width, val.height });
        // A black 10 takes no suffix, while the diamond 4 takes "-red".
        card.Show(10, PK_Hua.h_Hei, PK_Val.v_10, 0);
        Assert.Equal("10", val.spriteName);
        card.Show(4, PK_Hua.h_Fang, PK_Val.v_4, 0);
        Assert.Equal("4-red", val.spriteName);
        // The joker instead gets suit sprite "dwang", value sprite "15" and a taller 18 by 52
        // size.
        card.Show(79, PK_Hua.h_Daw, PK_Val.v_JOKER, 0);
        Assert.Equal("dwang", s[2].spriteName);
        Assert.Equal("15", val.spriteName);
        Assert.Equal(new int[] { 18, 52 }, new int[] { val.width, val.height });
        Object.Destroy(card.gameObject);
    }

    [Fact]
    public void ZeroInitAndHideShowTheBackAndSetDepth()
    {
        TestScene.Ensure();
        PokerMini card = Card<PokerMini>();
        UISprite[] s = Sprites(card);
        // A new card is expected to show only its back, with the value and suit sprites disabled.
        Assert.Equal("back", s[0].spriteName);
        Assert.False(s[1].enabled || s[2].enabled);
        card.Show(33, PK_Hua.h_Hong, PK_Val.v_A, 0);
        // A zero first argument shows the back whatever suit and value are passed; with last
        // argument 2 the three sprites are expected at depths 16, 17 and 18.
        card.Show(0, PK_Hua.h_Hong, PK_Val.v_A, 2);
        Assert.Equal("back", s[0].spriteName);
        Assert.False(s[1].enabled || s[2].enabled);
        Assert.Equal(new int[] { 16, 17, 18 }, new int[] { s[0].depth, s[1].depth, s[2].depth });
        card.Show(33, PK_Hua.h_Hong, PK_Val.v_A, 0);
        // Hide is expected to clear Visible and show the back; the next Show makes the card
        // visible again.
        card.Hide();
        Assert.False(card.Visible);
        Assert.Equal("back", s[0].spriteName);
        card.Show(33, PK_Hua.h_Hong, PK_Val.v_A, 0);
        Assert.True(card.Visible);
        Object.Destroy(card.gameObject);
    }

    [Fact]
    public void MoveJumpsUnderAHundredthElseTweensToTheTarget()
    {
        TestScene.Ensure();
        Poker card = Card<Poker>();
        Transform from = new GameObject("pkFrom").transform;
        Transform to = new GameObject("pkTo").transform;
        to.position = new Vector3(10, 20, 0);
        to.localScale = new Vector3(2, 2, 1);
        // A zero duration is below the hundredth-of-a-second threshold, so position and scale are
        // expected to match the target at once.
        card.Move(from, to, 0f);
        Assert.Equal(to.position, card.transform.position);
        Assert.Equal(to.localScale, card.transform.localScale);
        to.position = new Vector3(-10, 0, 0);
        // A 0.5 s move is not done after 0.2 s, but is done after 0.6 s in total.
        card.Move(from, to, 0.5f);
        TestScene.Run(0.2f);
        Assert.NotEqual(to.position, card.transform.position);
        TestScene.Run(0.4f);
        Assert.Equal(to.position, card.transform.position);
        // The Vector3 overload works in local space and starts from its first point immediately.
        card.Move(new Vector3(1, 1, 0), new Vector3(5, 1, 0), 0.3f);
        Assert.Equal(new Vector3(1, 1, 0), card.transform.localPosition);
        TestScene.Run(0.4f);
        Assert.Equal(new Vector3(5, 1, 0), card.transform.localPosition);
        // This overload also tweens local scale, from one to three on every axis.
        card.Move(Vector3.zero, new Vector3(0, 7, 0), Vector3.one, new Vector3(3, 3, 3), 0.3f);
        TestScene.Run(0.4f);
        Assert.Equal(new Vector3(0, 7, 0), card.transform.localPosition);
        Assert.Equal(new Vector3(3, 3, 3), card.transform.localScale);
        foreach (Component c in new Component[] { card, from, to })
            Object.Destroy(c.gameObject);
    }
}
