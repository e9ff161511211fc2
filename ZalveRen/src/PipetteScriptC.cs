/*
 * Runs the pipette steps. At step 4, touching the uncapped HCL bottle plays the fill animation and
 * opens a volume prompt, and the step stays open until the player enters 10. That entry plays the
 * plunger animation and ends the step. At step 5, touching the test tube plays the drop animation.
 * MouseTarget2D is switched off during the fill and drop sequences.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class PipetteScriptC : MonoBehaviour
{
    public Vector3 NewPosition;
    public Vector3 OriginalPosition;
    public TakeOff HCL_CAP;
    public GameObject UICanvas;
    public TMP_InputField InputField;
    public GameObject CorrectVolError_Arabic;
    public GameObject CorrectVolError_English;
    public ExperimentLanguageManager LanguageManager;
    public ParticleSystem Water_PS;
    public ParticleSystem Bubbles_PS;
    public GameObject TestTube_Liquid;
    public GameObject Boiling_Liquid;
    public GameObject Smoke;
    public TakeOff BeakerCAP;
    private MouseTarget2D MT;
    private  Animation anim;
    void Start()
    {
        MT = GetComponent<MouseTarget2D>();
        anim = GetComponent<Animation>();
        // The typed value is ignored; OnTextEnd reads InputField.text itself when editing ends.
        InputField.onEndEdit.AddListener(_ => OnTextEnd());
    }
    void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning())
        {
            return;
        }
        if (ExperimentStepManager.Instance.At(4) && collision.collider.CompareTag("HCL") && HCL_CAP.iamoff)
        {
            StartCoroutine(PipetteIn()); 
        }
        if(ExperimentStepManager.Instance.At(5) && collision.collider.CompareTag("TestTube"))
        {
            StartCoroutine(PipetteDrop());
        }
    }
    /// <summary>
    /// Begins the step without ending it; EndStep is called only from PipettePlunger after a
    /// correct volume is entered.
    /// </summary>
    IEnumerator PipetteIn()
    {
        ExperimentStepManager.Instance.BeginStep();
        MT.enabled = false;
        anim.Play("PipetteIn Anim");
        yield return new WaitForSeconds(1); ;
        UICanvas.SetActive(true);

    }
    IEnumerator PipettePlunger()
    {
        UICanvas.SetActive(false);
        CorrectVolError_Arabic.SetActive(false);
        CorrectVolError_English.SetActive(false);
        anim.Play("PipetteAnim");
        yield return new WaitForSeconds(1.5f);
        MT.enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }
    IEnumerator PipetteDrop()
    {
        ExperimentStepManager.Instance.BeginStep();
        MT.enabled = false;
        anim.Play("PipetteDrop Anim");
        yield return new WaitForSeconds(3);
        MT.enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }
    [System.Obsolete]
    IEnumerator HCLDrop()
    {
        ExperimentStepManager.Instance.BeginStep();
        Water_PS.Play();
        yield return new WaitForSeconds(1.5f);
        TestTube_Liquid.SetActive(true);
        yield return new WaitForSeconds(5);
        Bubbles_PS.Play();
        Bubbles_PS.loop = true;
        yield return new WaitForSeconds(3);
        Boiling_Liquid.SetActive(true);
        yield return new WaitForSeconds(1);
        Smoke.SetActive(true);



    }
    void OnTextEnd()
    {
        // Only the exact text 10 is accepted, so 10.0 or a value with spaces takes the error
        // branch. That branch shows the message for the current language and shakes the canvas.
        if(InputField.text == "10")
        {
        StartCoroutine(PipettePlunger());
        }
        else
        {
            if(LanguageManager.CurrentLanguage == LanguageType.Arabic)
            {
                CorrectVolError_Arabic.SetActive(true);
            }
            if(LanguageManager.CurrentLanguage == LanguageType.English)
            {
                CorrectVolError_English.SetActive(true);
            }
            UICanvas.GetComponent<Animation>().Play("CorrectValumShake Anim");
        }
    }


    void OnHCLDrop()
    {
        StartCoroutine(HCLDrop());
    }
}
