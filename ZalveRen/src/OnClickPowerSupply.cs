/*
 * A click at step 8 opens the power supply view, and UIExist closes it at step 10. UIExist
 * restores the main camera and canvas, raises the step to 11 and starts the dropper's electrolysis
 * sequence.
 */
using UnityEngine;

public class OnClickPowerSupply : MonoBehaviour
{
	public GameObject Cv;
	public GameObject Cv1;
	public GameObject tip;
	public GameObject Cam;
	public GameObject Cam1;
	public CursorIcon Cur;
	public GameObject ReturnButton;

	public Dropper_WaterElectroLysis DropperScript;



	public void OnMouseDown()
	{
		if (ExperimentStepManager.Instance.CurrentStep != 8)
			return;
		Cv.SetActive(false);
		tip.SetActive(false);
		Cam.SetActive(true);
		Cam1.SetActive(false);
		Cv1.SetActive(true);
		Cur.callme = false;
	}

	// Called after learners interact with the power supply UI
	public void UIExist()
	{
		if (ExperimentStepManager.Instance.CurrentStep != 10)
			return;

		Cam1.SetActive(true);
		Cam.SetActive(false);
		tip.SetActive(true);
		Cam1.SetActive(true);
		Cam.SetActive(false);
		Cv.SetActive(true);

		ReturnButton
			.GetComponent<Animation>()
			.Play("CanvasExit");

		Cur.callme = true;
		ExperimentStepManager.Instance.CurrentStep++;

		// The coroutine runs on this component, not on the dropper, so it depends on this object
		// staying active.
		StartCoroutine(
			DropperScript.RunElectrolysisEffect()
		);
	}


}
