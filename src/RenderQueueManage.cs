using UnityEngine;

/// <summary>
/// Keeps the renderers of its particle effect drawn just above the panel it sits on.
/// </summary>
public class RenderQueueManage : MonoBehaviour
{
    public UIPanel panel;

    void LateUpdate()
    {
        if (panel == null)
            return;
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.material.renderQueue = panel.startingRenderQueue + 1;
        }
    }
}
