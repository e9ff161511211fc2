/*
 * At step 4, a collision with the water pool plays this tube's three-second pour animation, then
 * activates the reference tube object and deactivates this tube, all between BeginStep and
 * EndStep.
 */
using System.Collections;
using UnityEngine;

public class RightTestTube_WaterElectroLysisi : MonoBehaviour
{
	public GameObject RightTestTubeReferenceObject;

	void OnCollisionEnter(Collision collision)
	{
		if (ExperimentStepManager.Instance.IsCurrentStepRunning())
			return;

		if (ExperimentStepManager.Instance.At(4) &&
			collision.collider.CompareTag("WaterPool"))
		{
			StartCoroutine(PutWaterInWaterPool());
		}
	}

	IEnumerator PutWaterInWaterPool()
	{
		ExperimentStepManager.Instance.BeginStep();

		GetComponent<Animation>().Play("RightTestTubeWaterPool Anim");
		yield return new WaitForSeconds(3f);

		RightTestTubeReferenceObject.SetActive(true);
		GetComponent<CursorIcon>().enabled = false;
		gameObject.SetActive(false);

		ExperimentStepManager.Instance.EndStep();
	}
}
