/*
 * Takes the wood stick through the last three steps. At step 12, touching an active fire lights
 * it. At step 13, touching the right tube opens its cap and plays the hydrogen effect, and at step
 * 14 the left tube gets the oxygen effect. Each action runs as a coroutine between BeginStep and
 * EndStep with the stick's dragging off. After the left tube's effect, the reset button opens on
 * the UI for the current language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodStick_WaterElectroLysis : MonoBehaviour
{
	public StartFire StartFire;
	public ParticleSystem Fire;
	public GameObject FireObject;

	public GameObject RightTestTubeCAP;
	public GameObject LeftTestTubeCAP;

	public ParticleSystem H2Effect;
	public ParticleSystem O2Effect;

	public GameObject EffectsCamera;

	public MainUIManagerAnimator ArabicUI;
	public MainUIManagerEnglish EnglishUI;

	public ExperimentLanguageManager LanguageManager;

	private bool OnceRight;
	private bool OnceLeft;

	void OnCollisionEnter(Collision collision)
	{
		if (ExperimentStepManager.Instance.IsCurrentStepRunning())
			return;


		if (ExperimentStepManager.Instance.At(12) &&
			collision.collider.CompareTag("Fire") &&
			StartFire.IsFireActive)
		{
			StartCoroutine(FireWoodStick());
		}


		if (ExperimentStepManager.Instance.At(13) &&
			collision.collider.CompareTag("TestTubeRight"))
		{
			RightTestTubeCAP.GetComponent<Animation>().Play("RightTestTubeReference_CAP");
			StartCoroutine(RightTestTubeGasEffect());
		}

		if (ExperimentStepManager.Instance.At(14) &&
			collision.collider.CompareTag("TestTubeLeft"))
		{
			LeftTestTubeCAP.GetComponent<Animation>().Play("LeftTestTubeReference_CAP");
			StartCoroutine(LeftTestTubeGasEffect());
		}
	}

	IEnumerator FireWoodStick()
	{
		ExperimentStepManager.Instance.BeginStep();

		// stop_action stays set for the three seconds of the lighting animation and is cleared
		// before EndStep.
		StartFire.stop_action = true;
		GetComponent<MouseTarget2D>().enabled = false;
		GetComponent<Animation>().Play("Wood Stick Fire Anim");

		yield return new WaitForSeconds(2f);
		Fire.Play();
		yield return new WaitForSeconds(1f);

		GetComponent<MouseTarget2D>().enabled = true;
		StartFire.stop_action = false;

		ExperimentStepManager.Instance.EndStep();
	}

	IEnumerator RightTestTubeGasEffect()
	{
		ExperimentStepManager.Instance.BeginStep();
		
		EffectsCamera.SetActive(true);
		GetComponent<MouseTarget2D>().enabled = false;
		GetComponent<Animation>().Play("Wood Stick RightTestTube H2 Effect");

		// Both gas effects keep the effects camera on and dragging off for a fixed 22 seconds.
		yield return new WaitForSeconds(22f);

		GetComponent<MouseTarget2D>().enabled = true;
		EffectsCamera.SetActive(false);
		ExperimentStepManager.Instance.EndStep();
	}

	IEnumerator LeftTestTubeGasEffect()
	{
		ExperimentStepManager.Instance.BeginStep();
		
		EffectsCamera.SetActive(true);
		GetComponent<MouseTarget2D>().enabled = false;
		GetComponent<Animation>().Play("Wood Stick LeftTestTube O2 Effect");

		yield return new WaitForSeconds(22f);

		GetComponent<MouseTarget2D>().enabled = true;
		EffectsCamera.SetActive(false);
		ExperimentStepManager.Instance.EndStep();

		// The reset button opens after EndStep. If the language is neither Arabic nor English, no
		// button opens.
		if (LanguageManager.CurrentLanguage == LanguageType.Arabic)
		{
			ArabicUI.PlayOpenResetExperimentButton();
		}

		if (LanguageManager.CurrentLanguage == LanguageType.English)
		{
			EnglishUI.PlayOpenResetExperimentButton();
		}
	}

	// Animation Events
	void OnH2Effect() => H2Effect.Play();
	/// <summary>
	/// Rather than playing its own particles, the O2 event makes the fire object play IncreaseFire.
	/// </summary>
	void OnO2Effect() => FireObject.GetComponent<Animation>().Play("IncreaseFire");
}
