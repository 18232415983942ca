/*
 * Registers objects under Resources paths and checks how ResHelper.Self uses them. Prefab getters
 * are expected to return a new instance on every call, while the other loaders keep their first
 * result, including null. LoadSound takes the exact name if it exists; otherwise it takes numbered
 * variants "_1", "_2" and so on up to the first gap. LoadGameSoundFromCache adds in-memory clips
 * to that choice.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ResHelperTests
{
    /// <summary>
    /// Registers the object itself, so getters that instantiate it return copies of this object.
    /// </summary>
    static GameObject Prefab(string path, string name)
    {
        GameObject go = new GameObject(name);
        Resources.Add(path, go);
        return go;
    }

    /// <summary>
    /// 4410 samples at 44100 Hz make a 0.1 s clip; with add false the clip exists but is not
    /// registered.
    /// </summary>
    static AudioClip Clip(string name, bool add = true)
    {
        AudioClip c = AudioClip.Create(name, 4410, 1, 44100, false);
        if (add)
            Resources.Add("Sound/" + name, c);
        return c;
    }

    /// <summary>
    /// Calls LoadSound 100 times and collects the distinct clip names, with "null" standing for no
    /// clip, so a pick among several variants is expected to show all of them.
    /// </summary>
    static HashSet<string> Names(string name)
    {
        HashSet<string> seen = new HashSet<string>();
        for (int i = 0; i < 100; i++)
        {
            AudioClip c = ResHelper.Self.LoadSound(name);
            seen.Add(c == null ? "null" : c.name);
        }
        return seen;
    }

    [Fact]
    public void GettersGiveANewInstanceEachCallAndFindMeshes()
    {
        TestScene.Ensure();
        ResHelper r = ResHelper.Self;
        // Resources persist across tests, so the card and tile prefabs are registered only on the
        // first run.
        if (Resources.Load("pkPrefabs/pokerMini") == null)
        {
            Resources.Add("pkPrefabs/pokerMini", PokerTests.Card<PokerMini>().gameObject);
            Resources.Add("pkPrefabs/poker", PokerTests.Card<Poker>().gameObject);
            Prefab("mjPrefabs/mj", "mj").AddComponent<Majiang>();
        }
        Assert.NotSame(r.GetPokerMini(), r.GetPokerMini());
        Assert.NotSame(r.GetPoker(), r.GetPoker());
        Assert.NotSame(r.GetMajiang(), r.GetMajiang());
        GameObject meshes = Prefab("mjPrefabs/mjMeshes", "mjMeshes");
        Mesh a = new Mesh(), b = new Mesh();
        // A child named "-3" is expected to supply the mesh for GetMjMesh(-3), and one named "11"
        // the mesh for 11.
        TestScene.Child<MeshFilter>(meshes.transform, "-3").mesh = a;
        TestScene.Child<MeshFilter>(meshes.transform, "11").mesh = b;
        Assert.Same(a, r.GetMjMesh(-3));
        Assert.Same(b, r.GetMjMesh(11));
    }

    [Fact]
    public void LoadersLoadOnceAndKeepIt()
    {
        TestScene.Ensure();
        ResHelper r = ResHelper.Self;
        AnimationClip ani = new AnimationClip();
        Material mat = new Material();
        Resources.Add("Animations/mjTurnOverAni", ani);
        Resources.Add("mjMaterial/unclick", mat);
        Prefab("mjPrefabs/flg9101", "flgA");
        Prefab("mjPrefabs/eff_rhA", "effA");
        Prefab("Particle/rhPar", "parA");
        UIFont font = Prefab("Font/rhFont", "fontA").AddComponent<UIFont>();
        // The second pass runs after every path has been replaced with an object carrying a
        // UIFont, and it expects the same results. This shows the first load, including the nulls
        // for flg9102 and rhB, is kept.
        for (int i = 0; i < 2; i++)
        {
            Assert.Same(ani, r.GetMjAni(MjAni.mjTurnOverAni));
            Assert.Same(mat, r.GetMjMaterial(MjColor.unclick));
            Assert.Same(font, r.LoadFont("rhFont"));
            Assert.Null(r.GetMjFlg(9102));
            Assert.Null(r.GetEffect("rhB"));
            Assert.Null(r.GetMjFlg(9101).GetComponent<UIFont>());
            Assert.Null(r.GetEffect("rhA").GetComponent<UIFont>());
            Assert.Null(r.LoadParticle("rhPar").GetComponent<UIFont>());
            Resources.Add("Animations/mjTurnOverAni", new AnimationClip());
            Resources.Add("mjMaterial/unclick", new Material());
            // The replacements carry a UIFont, so a fresh load from any of these paths would make
            // the UIFont checks above fail.
            foreach (string p in new string[] { "mjPrefabs/flg9101", "mjPrefabs/flg9102", "mjPrefabs/eff_rhA", "mjPrefabs/eff_rhB", "Particle/rhPar", "Font/rhFont" })
                Prefab(p, "other").AddComponent<UIFont>();
        }
    }

    [Fact]
    public void LoadSoundTakesTheExactNameElseNumberedVariantsUpToAGap()
    {
        TestScene.Ensure();
        Clip("lsA");
        Clip("lsA_1");
        Clip("lsB_1");
        Clip("lsB_3");
        Clip("lsC_2");
        Clip("lsD_1");
        Clip("lsD_2");
        Clip("lsD_3");
        // lsA is taken exactly even though lsA_1 exists; for lsB, the missing lsB_2 stops the
        // search after lsB_1; lsC has no _1, so nothing is found; lsD offers all three.
        Assert.Equal(new HashSet<string> { "lsA" }, Names("lsA"));
        Assert.Equal(new HashSet<string> { "lsB_1" }, Names("lsB"));
        Assert.Equal(new HashSet<string> { "null" }, Names("lsC"));
        Assert.Equal(new HashSet<string> { "lsD_1", "lsD_2", "lsD_3" }, Names("lsD"));
    }

    [Fact]
    public void LoadGameSoundFromCacheFilesClipsUnderTheirShortName()
    {
        TestScene.Ensure();
        Clip("lgA");
        Clip("lgC_x");
        // Loading lgA and lgC_x here stores them before the cache call below.
        Assert.Equal("lgA", ResHelper.Self.LoadSound("lgA").name);
        Assert.Equal("lgC_x", ResHelper.Self.LoadSound("lgC_x").name);
        AudioClip y = Clip("lgC_y", false);
        Resources.Add("Sound/lgC_x", y);
        // Afterwards, lgA is expected to draw from both lgA and the cached lgA_1, lgB from its two
        // cached variants and lgD from the cache. lgC_x is expected to resolve to the newly
        // registered y rather than the first clip.
        ResHelper.Self.LoadGameSoundFromCache(new Object[] { Clip("lgA_1", false), Clip("lgB_1", false), Clip("lgB_2", false), Clip("lgD", false) });
        Assert.Equal(new HashSet<string> { "lgA", "lgA_1" }, Names("lgA"));
        Assert.Equal(new HashSet<string> { "lgB_1", "lgB_2" }, Names("lgB"));
        Assert.Equal(new HashSet<string> { "lgD" }, Names("lgD"));
        Assert.Same(y, ResHelper.Self.LoadSound("lgC_x"));
    }
}
