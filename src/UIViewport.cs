using UnityEngine;

/// <summary>
/// Use this script in conjunction with a Camera to have it render into the specified region of the screen.
/// Coordinates are local-based in respect to the camera's parent.
/// Normally this script is used for VIEWING a scene that's being rendered using another camera.
/// </summary>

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
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Screen points become a 0..1 viewport rect. On a 1000x500 screen, top-left (100,400)
            // and bottom-right (300,100) give x 0.1, y 0.2, width 0.2, height 0.6.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // Orthographic size follows the rect height, so that 0.6 rect with fullSize 1 gets
            // size 0.6.
            float aspect = (fullSize * rect.height);

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != aspect) mCam.orthographicSize = aspect;
        }
    }
}
