/*
 * Checks that ParticleManager.GetParticleInfo instantiates the effect registered in Resources,
 * parents it to the given transform at the given local position, and gives it a RenderQueueManage
 * bound to the given panel. After frames run, each copy's renderer material is expected one queue
 * above its own panel's startingRenderQueue, while the prefab's shared material stays at 0.
 */
using UnityEngine;
using Xunit;

public class ParticleTests
{
    [Fact]
    public void GetParticleInfoPlacesTheEffectAboveItsPanel()
    {
        TestScene.Ensure();
        GameObject fx = new GameObject("ptFx");
        fx.AddComponent<ParticleSystem>();
        Renderer prefab = TestScene.Child<Renderer>(fx.transform, "glow");
        Resources.Add("Particle/Bt_eff", fx);
        UIPanel panel = new GameObject("ptPanel").AddComponent<UIPanel>();
        panel.startingRenderQueue = 3200;
        panel.transform.position = new Vector3(5, 5, 0);
        // Panel queue 3200 should yield 3201 on this copy; the second panel at 3300 should yield
        // 3301 on its copy.
        ParticlePro p = ParticleManager.GetParticleInfo(ParticleName.Bt_eff, panel, panel.transform, new Vector3(1, 2, 3));
        Assert.Same(panel.transform, p.Partrans.parent);
        Assert.Equal(new Vector3(1, 2, 3), p.Partrans.localPosition);
        Assert.Same(panel, p.RenderManage.panel);
        Assert.Same(p.RenderManage, p.ParObj.GetComponent<RenderQueueManage>());
        Assert.NotNull(p.particleSystem);
        UIPanel upper = new GameObject("ptUpper").AddComponent<UIPanel>();
        upper.startingRenderQueue = 3300;
        ParticlePro q = ParticleManager.GetParticleInfo(ParticleName.Bt_eff, upper, upper.transform, Vector3.zero);
        TestScene.Run(0.1f);
        Assert.Equal(3201, p.ParObj.GetComponentsInChildren<Renderer>()[0].material.renderQueue);
        Assert.Equal(3301, q.ParObj.GetComponentsInChildren<Renderer>()[0].material.renderQueue);
        // Only the instanced materials change, so the registered prefab's renderer keeps queue 0.
        Assert.Equal(0, prefab.sharedMaterial.renderQueue);
        // No prefab is registered for this effect name here, so null is expected instead of a
        // ParticlePro.
        Assert.Null(ParticleManager.GetParticleInfo(ParticleName.jdt_beng, panel, panel.transform, Vector3.zero));
        Object.Destroy(panel.gameObject);
        Object.Destroy(upper.gameObject);
    }
}
