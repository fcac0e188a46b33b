using UnityEngine;

/// <summary>
/// Attaching this script to a camera will allow you to specify a transform that will serve as the viewport rectangle,
/// with its four corners corresponding to transformed positions of the upper-left and lower-right corners.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera used to transform world-space points into screen coordinates.
	/// If none is specified, the main camera will be used instead.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Transform used to specify the top-left corner of the viewport that this camera's contents will be shown in.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Transform used to specify the bottom-right corner of the viewport that this camera's contents will be shown in.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Scaling factor used in the event that the current screen height is larger than the fullSize value.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
        // If either corner is unset, the camera keeps its last rect and size.
        if (topLeft != null && bottomRight != null)
        {
            Vector3 topLeftScreenPoint = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 bottomRightScreenPoint = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so the rect's bottom comes from bottomRight and its height is
            // topLeft minus bottomRight. Example: on a 1000 x 800 screen, corners at (100, 600)
            // and (500, 200) give (0.1, 0.25, 0.4, 0.5).
            Rect r = new Rect(topLeftScreenPoint.x / Screen.width, bottomRightScreenPoint.y / Screen.height,
                (bottomRightScreenPoint.x - topLeftScreenPoint.x) / Screen.width,
                (topLeftScreenPoint.y - bottomRightScreenPoint.y) / Screen.height);

            // Orthographic size follows the rect's height fraction, so a half-height rect gives
            // fullSize * 0.5.
            float screenSize = fullSize * r.height;

            // Assigned only on change, since this runs every frame, in the editor as well.
            if (r != mCam.rect)
                mCam.rect = r;

            if (mCam.orthographicSize != screenSize)
                mCam.orthographicSize = screenSize;
        }
    }
}
