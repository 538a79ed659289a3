/*
 * Fits this camera's viewport to the screen rectangle between the topLeft and bottomRight
 * transforms as seen by sourceCamera, which falls back to Camera.main. It runs in LateUpdate, also
 * in edit mode, and switches the camera off while topLeft is inactive.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour {

    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    private Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();

        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Active 가 켜져있다면
            if (topLeft.gameObject.activeInHierarchy == true)
            {
                Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position) ;
                Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Screen points are divided by the screen size to get 0 to 1 viewport values. For
                // example, on a 1000x500 screen, corners at (100,400) and (300,100) give x 0.1, y
                // 0.2, width 0.2, height 0.6.
                Rect rect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height,(bottomRightPos.x - topLeftPos.x) / Screen.width,(topLeftPos.y - bottomRightPos.y) / Screen.height);
                // fullSize is the orthographic size at full screen height, scaled by the height
                // fraction.
                float size = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            // inActive 면
            else
                mCam.enabled = false;
        }
    }
}
