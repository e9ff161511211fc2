/*
 * While this object is dragged, it copies dragGam's Euler angles onto dragGamUI and then calls
 * dragRotate. Because the copy comes first, the UI trails by one drag event.
 */
using UnityEngine;

public class Trun_Focus_WaterElectrolysis : MonoBehaviour
{
	public GameObject dragGam;
	public GameObject dragGamUI;

	void OnMouseDrag()
	{
		dragGamUI.transform.eulerAngles = new Vector3(
			dragGam.transform.eulerAngles.x,
			dragGam.transform.eulerAngles.y,
			dragGam.transform.eulerAngles.z);

		// Allow camera control only from step 9 onwards
		if (ExperimentStepManager.Instance.CurrentStep < 9)
			return;

		GetComponent<dragRotate>().dragTo(dragGam.transform);
	}
}
