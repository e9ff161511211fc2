/*
 * Drives the pipette through the titration setup. Collisions are ignored while a step runs;
 * otherwise the tag and step pick a coroutine. NaOH at step 0 or HCL at step 3 dips the pipette
 * and opens the volume prompt. Burette at step 2 pours into the burette, and Breaker at step 5
 * pours into the beaker. Fill_NaOH_Value checks the typed volume and starts the matching fill.
 * Each coroutine wraps its work in BeginStep and EndStep.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class Pipette_TiturationExp : MonoBehaviour
{
    [Header("UI")]
    public GameObject Canvas;
    public TMP_InputField FillValueInputField;
    public GameObject ErrorValueMessage;

    [Header("CAP")]
    public TakeOff NaOH_CAP_TakeoffScript;
    public TakeOff HCL_CAP_TakeoffScript;
    public BoxCollider NaOH_CAP_Collider;
    public BoxCollider HCL_CAP_Collider;

    [Header("Fill Burette Effect")]
    public GameObject FillBuretteCamera;
    public GameObject BuretteLiquid;
    public GameObject BeakerLiquid;
    
    public ParticleSystem NaOH_PS;
    public ParticleSystem HCL_PS;

    private Animation Anim;
    private MouseTarget2D MT;
    /// <summary>
    /// Set when dipping in HCL and never cleared, so from then on the prompt expects 20 and fills
    /// with HCL instead of NaOH.
    /// </summary>
    private bool FillHCL;

    private void Start()
    {
        Anim = GetComponent<Animation>();
        MT = GetComponent<MouseTarget2D>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.CurrentState == ExperimentStepManager.ExperimentStepState.Running) { return; }
        if (collision.collider.CompareTag("NaOH") && NaOH_CAP_TakeoffScript.iamoff && ExperimentStepManager.Instance.At(0))
        {
            StartCoroutine(DipInNaOH());
        }
        if (collision.collider.CompareTag("Burette") && ExperimentStepManager.Instance.At(2))
        {
            StartCoroutine(FillBuretteWithNaOH());
        }
        if (collision.collider.CompareTag("HCL") && HCL_CAP_TakeoffScript.iamoff && ExperimentStepManager.Instance.At(3))
        {
            StartCoroutine(DipInHCL());
        }
        if (collision.collider.CompareTag("Breaker") && ExperimentStepManager.Instance.At(5))
        {
            StartCoroutine(FillBeakerWithHCL());
        }
    }

    IEnumerator DipInNaOH()
    {
        ExperimentStepManager.Instance.BeginStep();
        // The cap collider stays off until FillWithNaOH turns it back on after a correct entry.
        NaOH_CAP_Collider.enabled = false;
        // With dragging off, the pipette stays at the bottle while the prompt is open; the fill
        // coroutine turns dragging back on.
        MT.enabled = false;
        Anim.Play("Pipette_Dip_NaOH");
        yield return new WaitForSeconds(1);
        Canvas.SetActive(true);
        ExperimentStepManager.Instance.EndStep();
    }

    /// <summary>
    /// Started only from Fill_NaOH_Value after a correct volume is entered, never by a collision.
    /// </summary>
    IEnumerator FillWithNaOH()
    {
        ExperimentStepManager.Instance.BeginStep();
        Anim.Play("Pipette_Fill_NaOH");
        yield return new WaitForSeconds(1f);
        MT.enabled = true;
        NaOH_CAP_Collider.enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }

    public void Fill_NaOH_Value()
    {
        // Exact float comparison: "50" passes for NaOH and "49.9" fails; empty or unparsable text
        // fails as well.
        if (float.TryParse(FillValueInputField.text, out var fillValue) && fillValue == (FillHCL ? 20 : 50))
        {
            Canvas.SetActive(false);
            ErrorValueMessage.SetActive(false);
            FillValueInputField.text = "";
            StartCoroutine(FillHCL ? FillWithHCL() : FillWithNaOH());
        }
        else
        {
            // On a wrong value the prompt stays open and the error popup animation plays again on
            // each try.
            FillValueInputField.text = "";
            ErrorValueMessage.SetActive(true);
            ErrorValueMessage.GetComponent<Animation>().Play("ErrorMessagePopup");
        }
    }

    IEnumerator FillBuretteWithNaOH()
    {
        ExperimentStepManager.Instance.BeginStep();
        Anim.Play("Pipette_Fill_Burette_NaOH");
        yield return new WaitForSeconds(1);
        // The burette close-up camera is shown only for the 2 seconds of the pour.
        FillBuretteCamera.SetActive(true);
        yield return new WaitForSeconds(1);
        NaOH_PS.Play();
        BuretteLiquid.SetActive(true);
        yield return new WaitForSeconds(2);
        FillBuretteCamera.SetActive(false);
        MT.enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }

    IEnumerator DipInHCL()
    {
        ExperimentStepManager.Instance.BeginStep();
        HCL_CAP_Collider.enabled = false;
        FillHCL = true;
        MT.enabled = false;
        Anim.Play("Pipette_Dip_HCL");
        yield return new WaitForSeconds(1);
        Canvas.SetActive(true);
        ExperimentStepManager.Instance.EndStep();
    }

    IEnumerator FillWithHCL()
    {
        ExperimentStepManager.Instance.BeginStep();
        Anim.Play("Pipette_Fill_HCL");
        yield return new WaitForSeconds(1f);
        MT.enabled = true;
        HCL_CAP_Collider.enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }

    IEnumerator FillBeakerWithHCL()
    {
        ExperimentStepManager.Instance.BeginStep();
        Anim.Play("Pipette_Fill_Beaker_HCL");
        yield return new WaitForSeconds(1);
        HCL_PS.Play();
        BeakerLiquid.SetActive(true);
        yield return new WaitForSeconds(2);
        MT.enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }
}
