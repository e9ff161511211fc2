using Cinemachine;
using UnityEngine;

/// <summary>
/// Right-drag orbits this object around target; the scroll wheel zooms the virtual camera's field
/// of view.
/// </summary>
public class CamScriptObjects : MonoBehaviour
{
	public CinemachineVirtualCamera virtualCamera;
	public Transform target;
	public Texture2D cursorTexture;
	/// <summary>
	/// Zero hotspot puts the click point at the cursor texture's top-left corner.
	/// </summary>
	Vector2 hotSpot = Vector2.zero;

	public float rotationSpeed = 10f;
	public float maxFOV = 90f;
	public float minFOV = 20f;
	public float fovChangeSpeed = 40f;

	private Vector3 previousMousePosition;
	private CursorMode cursorMode = CursorMode.Auto;

	void Start()
	{
		if (virtualCamera != null && target != null)
		{
			virtualCamera.LookAt = target;
		}
	}

	void Update()
	{
		// Handle right-click and hold for rotating the camera
		if (Input.GetMouseButtonDown(1))
		{
			// Capturing the position on press keeps the first held frame from jumping by the
			// distance moved since the last drag.
			previousMousePosition = Input.mousePosition;
			Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
		}

		if (Input.GetMouseButton(1))
		{
			Vector3 mouseDelta = Input.mousePosition - previousMousePosition;
			// Delta is in pixels scaled by frame time; with rotationSpeed 10, a 30 pixel move at
			// 0.02 seconds turns 6 degrees.
			float rotationX = mouseDelta.x * rotationSpeed * Time.deltaTime;
			float rotationY = mouseDelta.y * rotationSpeed * Time.deltaTime;

			// Rotate around the y-axis (left and right)
			transform.RotateAround(target.position, Vector3.up, -rotationX);

			// Rotate around the x-axis (up and down)
			transform.RotateAround(target.position, transform.right, rotationY);
			previousMousePosition = Input.mousePosition;
		}

		if (Input.GetMouseButtonUp(1))
		{
			Cursor.SetCursor(null, Vector2.zero, cursorMode);
		}

		// Handle mouse scroll wheel for zooming
		if (virtualCamera != null)
		{
			float fieldOfView = virtualCamera.m_Lens.FieldOfView;
			// Scrolling forward gives a positive axis and narrows the field of view; one notch of
			// 0.1 at speed 40 zooms by 4 degrees.
			fieldOfView -= Input.GetAxis("Mouse ScrollWheel") * fovChangeSpeed;

			// Clamp the field of view within the defined range
			fieldOfView = Mathf.Clamp(fieldOfView, minFOV, maxFOV);
			virtualCamera.m_Lens.FieldOfView = fieldOfView;
		}
	}
}
