/*
 * Moves the dropper through the acid steps of the electrolysis experiment and runs the timed
 * electrolysis sequence. Collisions start GetLiquid at step 6, only against the acid bottle with
 * its cap off, and PutLiquid at step 7 against the water pool. Both bracket their work with
 * BeginStep and EndStep, and collisions are ignored while a step runs. OnClickPowerSupply starts
 * RunElectrolysisEffect, which plays the bubbles, swaps the tube liquids, shows then hides the
 * labels and moves both reference tubes onto the carrier.
 */
using System.Collections;
using UnityEngine;

public class Dropper_WaterElectroLysis : MonoBehaviour
{
	public TakeOff Acid_CAP;
	public GameObject DropperLiquid;

	public ParticleSystem Acid_PS;

	public ParticleSystem LeftTestTubeBubbles;
	public ParticleSystem RightTestTubeBubbles;

	public GameObject RightReferenceTestTubeLiquid;
	public GameObject LeftReferenceTestTubeLiquid;

	public GameObject RightReferenceTestTubeLiquidMesh;
	public GameObject LeftReferenceTestTubeLiquidMesh;

	public GameObject RightReferenceTestTubeObject;
	public GameObject LeftReferenceTestTubeObject;

	public GameObject RightReferenceTestTubeObjectOnCarrier;
	public GameObject LeftReferenceTestTubeObjectOnCarrier;

	public GameObject GasesVirtualCamera;

	[Header("UI Explanation Notes")]
	public GameObject RightTubeLableUI;
	public GameObject LeftTubeLableUI;
	public GameObject PauseButton;

	void OnCollisionEnter(Collision collision)
	{
		if (ExperimentStepManager.Instance.IsCurrentStepRunning())
			return;

		// Step 6: Get Liquid From Acid Bottle
		if (ExperimentStepManager.Instance.At(6) &&
			collision.collider.CompareTag("Acid1") &&
			Acid_CAP.iamoff)
		{
			StartCoroutine(GetLiquid());
		}

		// Step 7: Put Liquid in Water Pool
		if (ExperimentStepManager.Instance.At(7) &&
			collision.collider.CompareTag("WaterPool"))
		{
			StartCoroutine(PutLiquid());
		}
	}


	IEnumerator GetLiquid()
	{
		ExperimentStepManager.Instance.BeginStep();

		// Dragging stays off while the four-second animation plays and comes back before EndStep.
		GetComponent<MouseTarget2D>().enabled = false;
		GetComponent<Animation>().Play("Dropper Anim");

		yield return new WaitForSeconds(4f);

		GetComponent<MouseTarget2D>().enabled = true;
		ExperimentStepManager.Instance.EndStep();
	}

	IEnumerator PutLiquid()
	{
		ExperimentStepManager.Instance.BeginStep();

		GetComponent<MouseTarget2D>().enabled = false;
		GetComponent<Animation>().Play("DropperWaterPool Anim");

		// Acid particles start one second into the animation, and the step lasts five seconds in
		// all.
		yield return new WaitForSeconds(1f);
		Acid_PS.Play();
		yield return new WaitForSeconds(4f);

		GetComponent<MouseTarget2D>().enabled = true;
		ExperimentStepManager.Instance.EndStep();
	}
	/// <summary>
	/// Lasts about 32 seconds: 3 + 1 + 15 + 1 + 5 + 2 + 5. It runs on whichever component starts it
	/// and stops if that object is deactivated.
	/// </summary>
	public IEnumerator RunElectrolysisEffect()
	{
		ExperimentStepManager.Instance.BeginStep();

		yield return new WaitForSeconds(3f);

		GasesVirtualCamera.SetActive(true);

		// Start bubbles / effects
		LeftTestTubeBubbles.Play();
		RightTestTubeBubbles.Play();

		// Liquid transition
		RightReferenceTestTubeLiquidMesh.SetActive(false);
		LeftReferenceTestTubeLiquidMesh.SetActive(false);

		LeftReferenceTestTubeLiquid.SetActive(true);
		RightReferenceTestTubeLiquid.SetActive(true);

		yield return new WaitForSeconds(1f);

		PauseButton.SetActive(true);
		RightTubeLableUI.SetActive(true);
		LeftTubeLableUI.SetActive(true);

		yield return new WaitForSeconds(15f);

		// ---------------- UI HIDE ----------------
		RightTubeLableUI
			.GetComponent<Animation>().Play("NoteReverseRight");

		LeftTubeLableUI
			.GetComponent<Animation>().Play("NoteReverseLeft");

		yield return new WaitForSeconds(1f);

		PauseButton.GetComponent<Animator>().Play("HideFreezeButton");
		GasesVirtualCamera.SetActive(false);
		// -----------------------------------------

		// ---------------- LEFT TUBE ANIMATION ----------------
		LeftReferenceTestTubeObject
			.GetComponent<Animation>()
			.Play("ReferenceLeftAnodeO2Tube");

		// The left tube's carrier copy appears five seconds after its animation starts, and the
		// right tube begins two seconds after that.
		yield return new WaitForSeconds(5f);

		LeftReferenceTestTubeObjectOnCarrier.SetActive(true);

		yield return new WaitForSeconds(2f);
		// ----------------------------------------------------


		// ---------------- RIGHT TUBE ANIMATION ---------------
		RightReferenceTestTubeObject
			.GetComponent<Animation>()
			.Play("ReferenceRightCathodeH2Tube");

		yield return new WaitForSeconds(5f);

		RightReferenceTestTubeObjectOnCarrier.SetActive(true);
		// ----------------------------------------------------

		ExperimentStepManager.Instance.EndStep();
	}

}
