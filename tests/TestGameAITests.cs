/*
 * Presser counts the OnClick messages a button receives. The tests build a UIHall/Camera tree of
 * inactive Presser buttons and a GameRun hand of Majiang tiles, then toggle buttons and run frames
 * to check what TestGameAI presses or discards. The last test calls the private getDachupai
 * through reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Presser : MonoBehaviour
{
    public int count;

    void OnClick()
    {
        count++;
    }
}

public class TestGameAITests : System.IDisposable
{
    const string op = "uigameoper/left/btns/";
    /// <summary>
    /// This order fixes the btn indices: 0 is the lazhuang button, 1 to 4 are operation buttons 3,
    /// 2, 1 and 4, 5 is the countdown and 6 is Bt_Again.
    /// </summary>
    static readonly string[] paths = { "uilazhuang/btnArr/btns/2", op + 3, op + 2, op + 1, op + 4, "uidaojishi", "uimatchprize/root/btns/Bt_Again" };
    GameObject hall;
    GameObject run;
    List<Presser> btn = new List<Presser>();
    List<Majiang> hand = new List<Majiang>();
    TestGameAI ai;
    Majiang clicked;

    void OnClick(Majiang mj, int way)
    {
        clicked = mj;
    }

    /// <summary>
    /// Reuses existing segments and creates missing ones, so paths with the same prefix share a
    /// single parent.
    /// </summary>
    static Transform Path(Transform t, string path)
    {
        foreach (string n in path.Split('/'))
        {
            Transform c = t.Find(n);
            if (c == null)
            {
                c = new GameObject(n).transform;
                c.parent = t;
            }
            t = c;
        }
        return t;
    }

    void Build(params sbyte[] tiles)
    {
        TestScene.Ensure();
        hall = new GameObject("UIHall");
        run = new GameObject("GameRun");
        foreach (string p in paths)
        {
            Presser b = Path(hall.transform, "Camera/" + p).gameObject.AddComponent<Presser>();
            // Buttons start inactive, so the AI can only meet them when a test shows them.
            b.gameObject.SetActive(false);
            btn.Add(b);
        }
        Transform hands = Path(run.transform, "keyPoint/tHands0");
        foreach (sbyte v in tiles)
        {
            Majiang m = TestScene.Child<Majiang>(hands, "mj");
            m.Show(v, 1);
            hand.Add(m);
        }
        ai = new GameObject("ai").AddComponent<TestGameAI>();
    }

    void Show(bool on, params int[] which)
    {
        foreach (int i in which)
            btn[i].gameObject.SetActive(on);
        TestScene.Run(1.2f);
    }

    void Counts(params int[] expected)
    {
        Assert.Equal(expected, btn.ConvertAll(b => b.count).ToArray());
    }

    /// <summary>
    /// ai stays null when Build never ran, as in the reflection test, so there is nothing to tear
    /// down.
    /// </summary>
    public void Dispose()
    {
        if (ai == null)
            return;
        ai.enabled = false;
        // Unsubscribes this test's handler from the static click event.
        Majiang.OnMjClick -= OnClick;
        foreach (GameObject go in new GameObject[] { hall, run, ai.gameObject })
            Object.Destroy(go);
        EngineHost.RunFrame(0.01f);
    }

    [Fact]
    public void PressesEachButtonOnceEachTimeItAppears()
    {
        Build();
        Show(true, 0, 1, 2, 3, 4, 6);
        // Only the first visible operation button in list order, index 1, is pressed, and each
        // button is pressed once per appearance.
        Counts(1, 1, 0, 0, 0, 0, 1);
        Show(false, 0, 1, 2, 3, 4);
        Counts(1, 1, 0, 0, 0, 0, 1);
        Show(true, 0, 2, 3, 4);
        // With index 1 hidden, index 2 is now first and is pressed; index 0 is pressed again
        // because it reappeared.
        Counts(2, 1, 1, 0, 0, 0, 1);
        Show(false, 2, 3);
        Show(true, 3);
        // After 2 and 3 are hidden, reshowing 3 makes it the first visible operation button.
        Counts(2, 1, 1, 1, 0, 0, 1);
    }

    [Fact]
    public void CountDownDiscardsThePickedTileASecondLater()
    {
        // hand[6] holds tile 5, the one expected to be discarded at the end.
        Build(11, 12, 13, 21, 22, 23, 5, 31, 31, 31, 35, 36, 37, 40);
        Majiang.OnMjClick += OnClick;
        Show(true, 1, 5);
        Show(false);
        Show(false, 1, 5);
        Show(true, 2, 5);
        Show(false);
        Show(false, 2, 5);
        // A countdown shown together with operation buttons leads to no tile click.
        Assert.Null(clicked);
        btn[0].gameObject.SetActive(true);
        btn[5].gameObject.SetActive(true);
        // Waits up to 30 frames for the lazhuang button to be pressed.
        for (int i = 0; i < 30 && btn[0].count == 0; i++)
            EngineHost.RunFrame(0.1f);
        btn[6].gameObject.SetActive(true);
        TestScene.Run(0.8f);
        // After 0.8 s there is still no discard or Bt_Again press; by 1.2 s tile 5 is clicked and
        // Bt_Again is pressed once.
        Assert.True(clicked == null && btn[6].count == 0);
        TestScene.Run(0.4f);
        Assert.Same(hand[6], clicked);
        Assert.Equal(1, btn[6].count);
    }

    [Fact]
    public void DiscardRulesPickByBranch()
    {
        TestScene.Ensure();
        TestGameAI calc = new GameObject("aiCalc").AddComponent<TestGameAI>();
        calc.enabled = false;
        MethodInfo pick = typeof(TestGameAI).GetMethod("getDachupai", BindingFlags.NonPublic | BindingFlags.Instance);
        // In each string the first number is the expected pick and the rest are tiles counted into
        // a 46-slot array indexed by tile value. For "3 3 10", counts[3] and counts[10] are 1 and
        // the pick should be 3.
        foreach (string text in new string[] { "3 3 10", "18 10 11 11 11 14 18", "12 11 11 11 12", "29 10 10 11 11 12 12 14 14 29 29", "12 25 25 25 12 12 12" })
        {
            int[] c = System.Array.ConvertAll(text.Split(' '), int.Parse);
            sbyte[] counts = new sbyte[46];
            for (int i = 1; i < c.Length; i++)
                counts[c[i]]++;
            sbyte[] copy = (sbyte[])counts.Clone();
            Assert.Equal(c[0], (int)pick.Invoke(calc, new object[] { counts }));
            // The counts must be left unchanged by the call.
            Assert.Equal(copy, counts);
        }
        Object.Destroy(calc.gameObject);
    }
}
