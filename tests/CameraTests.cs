/*
 * Checks two camera components by running engine frames. UIViewport must fit its own camera to the
 * screen area between two anchor transforms, measured through a given source camera or else
 * through the camera tagged MainCamera. velnetraYinzi must put its replacement shader on its
 * camera on every frame.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class CameraTests
{
    static Camera Fit(Camera source)
    {
        int w = Screen.width, h = Screen.height;
        // A square 1000 by 1000 screen makes the source camera, with orthographic size 1, show -1
        // to 1 on both axes. The real screen size is restored right after the frame.
        Screen.width = Screen.height = 1000;
        UIViewport vp = new GameObject("vpView").AddComponent<Camera>().gameObject.AddComponent<UIViewport>();
        vp.sourceCamera = source;
        vp.fullSize = 2f;
        vp.topLeft = new GameObject("vpTL").transform;
        vp.bottomRight = new GameObject("vpBR").transform;
        vp.topLeft.position = new Vector3(-0.8f, 0, 0);
        vp.bottomRight.position = new Vector3(-0.4f, -0.6f, 0);
        EngineHost.RunFrame(0.01f);
        Screen.width = w;
        Screen.height = h;
        Camera cam = vp.GetComponent<Camera>();
        Rect r = cam.rect;
        // Traced: x = (-0.8+1)/2 = 0.1, width = (-0.4+0.8)/2 = 0.2, y = (-0.6+1)/2 = 0.2 and
        // height = 0.6/2 = 0.3. The orthographic size 0.6 equals that height of 0.3 times fullSize
        // 2. Floats are compared within 1e-4.
        Assert.Equal(new float[] { 0.1f, 0.2f, 0.2f, 0.3f, 0.6f }, new float[] { r.x, r.y, r.width, r.height, cam.orthographicSize }, (a, b) => System.Math.Abs(a - b) < 1e-4);
        foreach (Component c in new Component[] { vp, vp.topLeft, vp.bottomRight })
            Object.Destroy(c.gameObject);
        // The camera is returned so the caller can see which one the viewport used; the source
        // object is left alive.
        return vp.sourceCamera;
    }

    static Camera Source(string tag)
    {
        Camera c = new GameObject("vpSource").AddComponent<Camera>();
        c.orthographicSize = 1f;
        c.gameObject.tag = tag;
        return c;
    }

    [Fact]
    public void ViewportFitsTheAreaBetweenItsAnchorsElseUsesTheMainCamera()
    {
        TestScene.Ensure();
        Camera source = Source("Untagged");
        Assert.Same(source, Fit(source));
        Camera main = Source("MainCamera");
        // With no source set, the viewport must take the camera tagged MainCamera.
        Assert.Same(main, Fit(null));
        Object.Destroy(source.gameObject);
        Object.Destroy(main.gameObject);
    }

    [Fact]
    public void YinziSetsItsShaderBeforeEachRender()
    {
        TestScene.Ensure();
        Camera cam = new GameObject("yzCam").AddComponent<Camera>();
        velnetraYinzi y = cam.gameObject.AddComponent<velnetraYinzi>();
        Shader shader = new Shader();
        // The shader field is private, so it is set through reflection.
        typeof(velnetraYinzi).GetField("shader", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(y, shader);
        // A nonempty tag is set first, so the check can show that the component clears it to
        // empty.
        cam.replacementTag = "RenderType";
        EngineHost.RunFrame(0.01f);
        Assert.Same(shader, cam.replacementShader);
        Assert.Equal(string.Empty, cam.replacementTag);
        // Clearing the shader and running another frame shows that it is set again on each frame,
        // not just once.
        cam.replacementShader = null;
        EngineHost.RunFrame(0.01f);
        Assert.Same(shader, cam.replacementShader);
        Object.Destroy(cam.gameObject);
    }
}
