/*
 * Loads a particle prefab named after a ParticleName value, attaches a RenderQueueManage tied to
 * the given panel, parents and positions it, and returns the parts bundled in a ParticlePro, whose
 * DestroyThis destroys the object.
 */
using UnityEngine;


public class ParticlePro  
{
    public Transform Partrans;
    public GameObject ParObj;
    public RenderQueueManage RenderManage;
    public ParticleSystem particleSystem;

    public void DestroyThis()
    {
        if (null != ParObj)
            Object.Destroy(ParObj);
    }
}

public class ParticleManager
{



    public static ParticlePro GetParticleInfo(ParticleName name,UIPanel panel,Transform parent,Vector3 Position)
    {

        ParticlePro ret = new ParticlePro();
        GameObject pj = ResHelper.Self.LoadParticle(name.ToString());
        if (pj != null)
        {
            ret.ParObj = pj;
            ret.Partrans = ret.ParObj.transform;
            RenderQueueManage rqm = ret.ParObj.AddComponent<RenderQueueManage>();
            ret.RenderManage = rqm;
            ret.particleSystem = pj.GetComponent<ParticleSystem>();
            ret.Partrans.parent = parent;
            // Set after parenting so the position is relative to the new parent.
            ret.Partrans.localPosition = Position;
            ret.RenderManage.panel = panel;
            return ret;
        }
        else
        {
            // Callers get null, not an empty ParticlePro, when the prefab fails to load.
            return null;
        }

    }

}
