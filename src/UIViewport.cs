/*
 * Fits this camera's viewport, also in edit mode, to the screen box spanned by two world
 * transforms seen through sourceCamera.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(Camera)), AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	private void LateUpdate()
	{
		if (this.topLeft != null && this.bottomRight != null)
		{
			if (this.topLeft.gameObject.activeInHierarchy)
			{
				Vector3 topLeftOnScreen = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
				Vector3 bottomRightOnScreen = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
				// Screen y grows upward, so bottomRight gives y. With a 1000x800 screen, topLeft
				// (100,600) and bottomRight (500,200) give x 0.1, y 0.25, width 0.4 and height
				// 0.5. The orthographic size is then fullSize×0.5.
				Rect rect = new Rect(topLeftOnScreen.x / Screen.width, bottomRightOnScreen.y / Screen.height, (bottomRightOnScreen.x - topLeftOnScreen.x) / Screen.width, (topLeftOnScreen.y - bottomRightOnScreen.y) / Screen.height);
				float orthographicSize = this.fullSize * rect.height;
				if (rect != this.mCam.rect)
				{
					this.mCam.rect = rect;
				}
				if (this.mCam.orthographicSize != orthographicSize)
				{
					this.mCam.orthographicSize = orthographicSize;
				}
				this.mCam.enabled = true;
			}
			else
			{
				// The camera is hidden while topLeft is inactive.
				this.mCam.enabled = false;
			}
		}
	}
	private void Start()
	{
		this.mCam = base.GetComponent<Camera>();
		if (this.sourceCamera == null)
		{
			this.sourceCamera = Camera.main;
		}
	}
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	private Camera mCam;
}
