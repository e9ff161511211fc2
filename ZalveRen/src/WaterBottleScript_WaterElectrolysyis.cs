/*
 * When the dragged bottle touches the matching tagged tube, it fills the right test tube at step 2
 * and the left one at step 3. Each fill turns off dragging on the bottle and that tube and plays
 * the pour animation. The water particles start after four seconds, the tube's liquid shows 2.5
 * seconds later, and dragging returns two seconds after that, 8.5 seconds in all, between
 * BeginStep and EndStep.
 */
using System.Collections;
using UnityEngine;

public class WaterBottleScript_WaterElectrolysyis : MonoBehaviour
{
	public ParticleSystem RightTestTubeWater_PS;
	public ParticleSystem LeftTestTubeWater_PS;

	public GameObject TestTubeRightLiquid;
	public GameObject TestTubeLeftLiquid;

	// Assign on the rigging test tubes
	public MouseTarget2D RightTubeMT;
	public MouseTarget2D LeftTubeMT;

	private MouseTarget2D MT;

	void Start()
	{
		MT = GetComponent<MouseTarget2D>();
	}

	void OnCollisionEnter(Collision collision)
	{
		// Only collisions made while the bottle is being dragged count, so a bottle resting
		// against a tube does nothing.
		if (!MT.IsDragged())
			return;

		// Important: don't start another action while one is running
		if (ExperimentStepManager.Instance.IsCurrentStepRunning())
			return;

		if (ExperimentStepManager.Instance.At(2) &&
			collision.collider.CompareTag("TestTubeRight"))
		{
			StartCoroutine(FillRightTestTube());
		}
		if (ExperimentStepManager.Instance.At(3) &&
				 collision.collider.CompareTag("TestTubeLeft"))
		{
			StartCoroutine(FillLeftTestTube());
		}
	}

	IEnumerator FillRightTestTube()
	{
		ExperimentStepManager.Instance.BeginStep();

		// The tube's own dragging is frozen as well, so it can't be moved during the pour.
		RightTubeMT.enabled = false;
		GetComponent<MouseTarget2D>().enabled = false;
		GetComponent<Animation>().Play("WaterBottleRightTestTube Anim");

		yield return new WaitForSeconds(4f);

		RightTestTubeWater_PS.Play();
		yield return new WaitForSeconds(2.5f);

		TestTubeRightLiquid.SetActive(true);
		yield return new WaitForSeconds(2f);

		GetComponent<MouseTarget2D>().enabled = true;
		RightTubeMT.enabled = true;

		ExperimentStepManager.Instance.EndStep();
	}

	IEnumerator FillLeftTestTube()
	{
		ExperimentStepManager.Instance.BeginStep();

		LeftTubeMT.enabled = false;
		GetComponent<MouseTarget2D>().enabled = false;
		GetComponent<Animation>().Play("WaterBottleLeftTestTube Anim");

		yield return new WaitForSeconds(4f);

		LeftTestTubeWater_PS.Play();
		yield return new WaitForSeconds(2.5f);

		TestTubeLeftLiquid.SetActive(true);
		yield return new WaitForSeconds(2f);

		GetComponent<MouseTarget2D>().enabled = true;
		LeftTubeMT.enabled = true;

		ExperimentStepManager.Instance.EndStep();
	}
}
