/*
 * A click on the switch at step 8, while the power supply camera is active, tilts it to -15
 * degrees on X and advances the step.
 */
using UnityEngine;

public class SwitchButton : MonoBehaviour
{
	public GameObject PowerSupplyCamera;

	void OnMouseOver()
	{
		if (ExperimentStepManager.Instance.At(8) && Input.GetMouseButtonDown(0) && PowerSupplyCamera.activeInHierarchy)
		{
			Vector3 Angle = GetComponent<Transform>().eulerAngles;
			Angle.x = -15f;
			GetComponent<Transform>().rotation = Quaternion.Euler(Angle);
			ExperimentStepManager.Instance.CurrentStep++;
		}
	}

}
