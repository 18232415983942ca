/*
 * Each LateUpdate fits this camera's viewport to the screen rectangle between two marker
 * transforms as seen by a source camera, and scales its orthographic size by the same height
 * fraction.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;
	
    void Start()
    {
        mCam = GetComponent<Camera>();
        // Without a source camera assigned, the scene's main camera is used.
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen pixels become a normalized viewport rect with its origin at the bottom
            // marker. Example: on a 1000×800 screen, top-left (100,600) and bottom-right (500,200)
            // give x 0.1, y 0.25, width 0.4, height 0.5.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // With that 0.5 height, a fullSize of 1 yields orthographic size 0.5.
            float size = fullSize * rect.height;
            if(rect != mCam.rect) {
                mCam.rect = rect;
            }
            if(mCam.orthographicSize != size) {
                mCam.orthographicSize = size;
            }
        }
    }
}
