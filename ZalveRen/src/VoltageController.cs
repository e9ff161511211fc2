/*
 * A PowerSupplyOn-tagged collider entering the trigger at step 9 advances the step. ResetCameras
 * switches back to the player camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class VoltageController : MonoBehaviour
{
	public GameObject PlayerCamera;
	public GameObject PowerSupplyCamera;

	void OnTriggerEnter(Collider other)
	{
		if (ExperimentStepManager.Instance.At(9) && other.CompareTag("PowerSupplyOn"))
		{
			ExperimentStepManager.Instance.CurrentStep++;
		}
	}

	public void ResetCameras()
	{
		PlayerCamera.SetActive(true);
		PowerSupplyCamera.SetActive(false);
	}
}
