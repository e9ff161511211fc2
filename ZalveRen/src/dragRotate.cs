using UnityEngine;

/// <summary>
/// Turns the given object as the mouse drags: moving the mouse sideways turns it about the world up
/// axis, moving it up or down turns it about the world right axis.
/// </summary>
public class dragRotate : MonoBehaviour
{
	public float rotationSpeed = 5f;

	public void dragTo(Transform target)
	{
		float x = Input.GetAxis("Mouse X") * rotationSpeed;
		float y = Input.GetAxis("Mouse Y") * rotationSpeed;
		target.Rotate(Vector3.up, -x, Space.World);
		target.Rotate(Vector3.right, y, Space.World);
	}
}
