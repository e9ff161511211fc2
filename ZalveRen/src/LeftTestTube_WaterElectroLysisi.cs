/*
 * At step 5, a collision with the water pool plays this tube's 3.5-second pour animation, then
 * activates the reference tube object and deactivates this tube, all between BeginStep and
 * EndStep.
 */
using System.Collections;
using UnityEngine;

public class LeftTestTube_WaterElectroLysisi : MonoBehaviour
{
	public GameObject LeftTestTubeReferenceObject;

	void OnCollisionEnter(Collision collision)
	{
		if (ExperimentStepManager.Instance.IsCurrentStepRunning())
			return;

		if (ExperimentStepManager.Instance.At(5) &&
			collision.collider.CompareTag("WaterPool"))
		{
			StartCoroutine(PutWaterInWaterPool());
		}
	}

	IEnumerator PutWaterInWaterPool()
	{
		ExperimentStepManager.Instance.BeginStep();

		GetComponent<Animation>().Play("LeftTestTubeWaterPool Anim");
		yield return new WaitForSeconds(3.5f);

		LeftTestTubeReferenceObject.SetActive(true);
		GetComponent<CursorIcon>().enabled = false;
		gameObject.SetActive(false);

		ExperimentStepManager.Instance.EndStep();
	}
}
