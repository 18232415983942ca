/*
 * Drives the Loading component through its whole cycle on a hand-built screen. The bar fills
 * during loading, stops at 80%, completes on Hide and the screen deactivates, then everything
 * starts again on ShowLoading. The child names under root are the ones Loading looks for. Console
 * output is captured so the timing of the "game load finished" log line can be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadingScreenFillsShowsTipsNoticesHidesAndShowsAgain()
    {
        TestScene.Ensure();
        GameObject screen = new GameObject("LoadingTests.Loading");
        Transform root = new GameObject("root").transform;
        root.parent = screen.transform;
        UISlider slider = TestScene.Child<UISlider>(root, "Slider");
        UILabel progress = TestScene.Child<UILabel>(slider.transform, "progress");
        UILabel tips = TestScene.Child<UILabel>(slider.transform, "tips");
        UILabel load = TestScene.Child<UILabel>(slider.transform, "load");
        UITexture texture = TestScene.Child<UITexture>(root, "Texture");
        UITexture girls = TestScene.Child<UITexture>(root, "girls");
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is redirected so the log line can be checked; it is restored in finally.
        Console.SetOut(log);
        try
        {
            screen.AddComponent<Loading>();
            HashSet<string> dots = new HashSet<string>();
            // 19 frames of 0.1 s give 1.9 s. That is long enough to see the progress near 30% and
            // the load label cycle through three texts.
            for (int i = 0; i < 19; i++)
            {
                EngineHost.RunFrame(0.1f);
                dots.Add(load.text);
            }
            Assert.DoesNotContain("game load finished", log.ToString());
            Assert.InRange(slider.value, 0.25f, 0.35f);
            Assert.Equal("30%", progress.text);
            Assert.Equal(3, dots.Count);
            Assert.Contains("游戏加载中...", dots);
            Assert.Contains(tips.text, Global_Variable.loadingTips.dict.Values);
            Assert.Equal("eq_image_denglu3", texture.mainTexture.name);
            Assert.Equal("girlimg", girls.mainTexture.name);
            // The finished line appears between 1.9 s and 2.2 s.
            TestScene.Run(0.3f);
            Assert.Contains("PacketInfo: game load finished", log.ToString());
            TestScene.Run(3f);
            // After another 3 s, the bar has stopped at exactly 0.8.
            Assert.Equal(0.8f, slider.value, 4);
            Assert.Equal("80%", progress.text);

            Assert.Same(screen, Loading.Self.gameObject);
            Loading.Self.Hide();
            TestScene.Run(0.4f);
            Assert.True(screen.activeSelf);
            // Hide fills the bar toward 1 and keeps the screen up for more than 0.4 s but less
            // than 0.6 s.
            Assert.InRange(slider.value, 0.9f, 1f);
            TestScene.Run(0.2f);
            Assert.False(screen.activeSelf);

            Loading.Self.ShowLoading();
            Assert.True(screen.activeSelf);
            // ShowLoading restarts from 0% and reaches 80% again about 5 s later.
            Assert.Equal("0%", progress.text);
            TestScene.Run(2.5f);
            Assert.InRange(slider.value, 0.35f, 0.45f);
            TestScene.Run(2.6f);
            Assert.Equal("80%", progress.text);
        }
        finally
        {
            Console.SetOut(console);
            UnityEngine.Object.Destroy(screen);
            // Destroy takes effect at the end of a frame, so one more step removes the screen
            // before the next test.
            TestScene.Run(0.1f);
        }
    }
}
