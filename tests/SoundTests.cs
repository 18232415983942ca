/*
 * Registers 0.5 s clips (22050 samples at 44100 Hz) and drives SoundHelper.Self through the second
 * argument of PlaySound. Type 1 is the looping background on one source, with fades. Types 2 and 3
 * play on pooled sources that are disabled when their clip ends and then reused. Enable flags and
 * volumes are also mirrored into NGUITools.soundVolume. Dispose restores the flags, the volumes
 * and the NGUI volume, then runs 0.7 s so every clip has ended before the next test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : System.IDisposable
{
    /// <summary>
    /// Captured when the test instance is created and written back in Dispose.
    /// </summary>
    float ngui = NGUITools.soundVolume;

    static SoundHelper Setup(params string[] clips)
    {
        TestScene.Ensure();
        foreach (string c in clips)
            Resources.Add("Sound/" + c, AudioClip.Create(c, 22050, 1, 44100, false));
        return SoundHelper.Self;
    }

    static AudioSource[] Sources()
    {
        return SoundHelper.Self.GetComponentsInChildren<AudioSource>();
    }

    static AudioSource Playing(string clip)
    {
        // Finds the enabled source whose clip has this name, or null if there is none.
        return Sources().FirstOrDefault(s => s.enabled && s.clip != null && s.clip.name == clip);
    }

    public void Dispose()
    {
        SoundHelper s = SoundHelper.Self;
        s.BackSoundEnable = s.PlayerSoundEnable = s.OtherSoundEnable = true;
        s.SoundValBack = s.SoundValPlayer = s.SoundValOther = 1f;
        NGUITools.soundVolume = ngui;
        TestScene.Run(0.7f);
    }

    [Fact]
    public void BackgroundLoopsOnOneSourceAndFades()
    {
        SoundHelper s = Setup("sdBg1", "sdBg2");
        s.PlaySound("sdBg1", 1, 0.6f);
        AudioSource back = Playing("sdBg1");
        Assert.True(back.loop && back.isPlaying);
        TestScene.Run(0.6f);
        // With SoundValBack at 1, the faded background is expected to settle at 0.6.
        Assert.Equal(0.6f, back.volume, 3);
        s.SoundValBack = 0.8f;
        // The background target is the factor times SoundValBack: 0.5 × 0.8 gives 0.4, and 0.25 ×
        // 0.8 later gives 0.2.
        s.SmoothBackSound(0.5f, 0.3f);
        TestScene.Run(0.4f);
        Assert.Equal(0.4f, back.volume, 3);
        s.RePlaySound("sdBg1", 1, 0.25f, 0.2f);
        TestScene.Run(0.3f);
        Assert.Equal(0.2f, back.volume, 3);
        s.RePlaySound("sdBg2", 1);
        // Switching clips reuses the same background source, which then returns to the full 0.8.
        Assert.Same(back, Playing("sdBg2"));
        TestScene.Run(0.6f);
        Assert.Equal(0.8f, back.volume, 3);
        // While the background is disabled, neither call changes the clip, so it stays "sdBg2".
        s.BackSoundEnable = false;
        s.PlaySound("sdBg1", 1);
        s.RePlaySound("sdBg1", 1);
        Assert.Equal("sdBg2", back.clip.name);
    }

    [Fact]
    public void PoolSourcesAreFreedWhenTheClipEndsAndReused()
    {
        SoundHelper s = Setup("sdP1", "sdP2", "sdO1", "sdO2");
        s.SoundValPlayer = 0.7f;
        s.SoundValOther = 0.6f;
        s.PlaySound("sdP1", 2, 0.3f);
        s.PlaySound("sdP2", 2);
        AudioSource p = Playing("sdP1");
        Assert.NotSame(p, Playing("sdP2"));
        Assert.False(p.loop);
        // Player sounds are expected at SoundValPlayer (0.7) even with 0.3 passed, and a later
        // change to 0.5 reaches a source that is already playing.
        Assert.Equal(0.7f, p.volume);
        s.SoundValPlayer = 0.5f;
        Assert.Equal(0.5f, Playing("sdP2").volume);
        s.PlaySound("sdO1", 3);
        s.PlaySound("sdO2", 3, 0.3f);
        Assert.Equal(0.6f, Playing("sdO1").volume);
        // The other-sound passed 0.3 plays at 0.3, while the one without it uses SoundValOther
        // 0.6.
        Assert.Equal(0.3f, Playing("sdO2").volume);
        // The 0.5 s clip is still playing at 0.5 s and is expected to be freed by 0.7 s.
        TestScene.Run(0.5f);
        Assert.True(p.enabled);
        TestScene.Run(0.2f);
        Assert.False(p.enabled);
        Assert.Null(Playing("sdO1"));
        int count = Sources().Length;
        s.PlaySound("sdP2", 2);
        s.PlaySound("sdO2", 3);
        // New sounds reuse the freed sources, so no source is added.
        Assert.Equal(count, Sources().Length);
        Assert.NotNull(Playing("sdP2"));
    }

    [Fact]
    public void EnableFlagsAndVolumesHoldForNGUIToo()
    {
        SoundHelper s = Setup("sdE1");
        s.SoundValOther = 0.4f;
        // Setting SoundValOther copies it to NGUI; disabling other sounds sets NGUI to 0, and
        // enabling them restores 0.4.
        Assert.Equal(0.4f, NGUITools.soundVolume);
        s.OtherSoundEnable = false;
        Assert.Equal(0f, NGUITools.soundVolume);
        s.PlayerSoundEnable = false;
        s.PlaySound("sdE1", 2);
        s.PlaySound("sdE1", 3);
        Assert.Null(Playing("sdE1"));
        s.OtherSoundEnable = true;
        Assert.Equal(0.4f, NGUITools.soundVolume);
        s.PlaySound("sdE1", 3);
        Assert.Equal(0.4f, Playing("sdE1").volume);
    }
}
