// The host's part: builds the start scene as Unity would load it, runs frames, and prints what the
// loading screen shows each second.
using System;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Makes a new GameObject called name, puts it under parent, and returns the T component added
    /// to it. This builds a named hierarchy that reads like the scene's own.
    /// </summary>
    static T Child<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    static void Main()
    {
        // The scene objects are created in this order, all before the first frame runs.
        new GameObject("Engine001").AddComponent<Engine001>();
        new GameObject("VelnetraSDK").AddComponent<VelnetraSDK>();

        GameObject loading = new GameObject("Loading");
        Transform root = new GameObject("root").transform;
        root.parent = loading.transform;
        UISlider slider = Child<UISlider>(root, "Slider");
        UILabel progress = Child<UILabel>(slider.transform, "progress");
        UILabel tips = Child<UILabel>(slider.transform, "tips");
        UILabel load = Child<UILabel>(slider.transform, "load");
        UITexture texture = Child<UITexture>(root, "Texture");
        UITexture girls = Child<UITexture>(root, "girls");
        // Loading is added last, once root already holds the Slider with its progress, tips and
        // load labels and the Texture and girls textures.
        loading.AddComponent<Loading>();

        GameObject sound = new GameObject("SoundHelper");
        Child<AudioSource>(sound.transform, "sourceAudio");
        sound.AddComponent<SoundHelper>();
        new GameObject("ResHelper").AddComponent<ResHelper>();

        // 60 frames of 0.1 s each make six seconds of game time.
        for (int frame = 1; frame <= 60; frame++)
        {
            EngineHost.RunFrame(0.1f);
            // A line is printed on frames 10, 20 and so on up to 60, so frame / 10 gives the
            // seconds 1 to 6.
            if (frame % 10 == 0)
            {
                Console.WriteLine("{0,2}s  bar {1:F2}  {2,-4} {3}  tip: {4}  textures: {5}, {6}", frame / 10, slider.value,
                    progress.text, load.text, tips.text, Name(texture.mainTexture), Name(girls.mainTexture));
            }
        }
    }

    static string Name(Texture t)
    {
        // A missing texture prints as "none". Any other prints its name followed by width x
        // height.
        return t == null ? "none" : t.name + " " + t.width + "x" + t.height;
    }
}
