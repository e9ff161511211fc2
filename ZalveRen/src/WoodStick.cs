/*
 * Handles the wooden stick's three actions. At steps 6 or 13, touching the lit fire plays the
 * lighting animation. At step 7, touching the test tube plays the bombing effect with a note and a
 * camera change. At step 14, touching the balloon bursts it and, after a delay, opens the reset
 * button in the current language's UI. Each action runs between BeginStep and EndStep.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodStick : MonoBehaviour
{

    public StartFire StartFire;
    public GameObject Flame;
    public Transform WoodStickPositioner;
    public ParticleSystem Bomb_PS;
    public ParticleSystem AirBallonExplosion_PS;
    public GameObject TestTube_VirtualCam;
    public GameObject AirBallon_VirtualCam;
    public GameObject AirBallon;
    public Animation NoteAnim;
    public MainUIManagerAnimator ArabicUI;
    public MainUIManagerEnglish EnglishUI;
    public ExperimentLanguageManager LanguageManager;
    private MouseTarget2D MT;
    bool once;
    bool once2;
    void Start()
    {
        MT = GetComponent<MouseTarget2D>();
    }
    void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning())
        {
            return;
        }
        if(ExperimentStepManager.Instance.At(6) || ExperimentStepManager.Instance.At(13))
        {
            if (collision.collider.CompareTag("Fire") && StartFire.IsFireActive)
            {
                StartCoroutine(FireWoodStick());
            }
        }
        if(ExperimentStepManager.Instance.At(7) && collision.collider.CompareTag("TestTube"))
        {
            StartCoroutine(BombingEffect());
        }
        if (ExperimentStepManager.Instance.At(14) && collision.collider.CompareTag("AirBallon"))
        {
            StartCoroutine(AirBallonExplosionEffect());
        }
    }
    IEnumerator FireWoodStick()
    {
        ExperimentStepManager.Instance.BeginStep();
        // stop_action stays true for the 3 seconds of the lighting animation and is cleared before
        // the step ends.
        StartFire.stop_action = true;
        GetComponent<Animation>().Play("FireWoodStick");
        yield return new WaitForSeconds(3);
        StartFire.stop_action = false;
        ExperimentStepManager.Instance.EndStep();
    }
    /// <summary>
    /// Runs 7 seconds: the balloon's Animator gets explode after 2 s along with the burst
    /// particles. After 1 s more the flame and close-up camera go off, and after a further 4 s the
    /// reset button opens.
    /// </summary>
    IEnumerator AirBallonExplosionEffect()
    {
        ExperimentStepManager.Instance.BeginStep();
        MT.enabled = false;
        AirBallon_VirtualCam.SetActive(true);
        GetComponent<Animation>().Play("WoodStickAirBallon");
        yield return new WaitForSeconds(2);
        AirBallon.GetComponent<Animator>().SetBool("explode", true);
        AirBallonExplosion_PS.Play();
        yield return new WaitForSeconds(1);
        Flame.SetActive(false);
        AirBallon_VirtualCam.SetActive(false);
        MT.enabled = true;
        yield return new WaitForSeconds(4);
        if(LanguageManager.CurrentLanguage == LanguageType.Arabic)
        {
            ArabicUI.PlayOpenResetExperimentButton();
        }
        if(LanguageManager.CurrentLanguage == LanguageType.English)
        {
            EnglishUI.PlayOpenResetExperimentButton();
        }

        ExperimentStepManager.Instance.EndStep();
    }
    /// <summary>
    /// Runs 27 seconds: the note plays after 2 s. After 24 s more the flame goes out, the note's
    /// closing animation plays and the camera returns. Dragging comes back 1 s later.
    /// </summary>
    IEnumerator BombingEffect()
    {
        ExperimentStepManager.Instance.BeginStep();
        MT.enabled = false;
        GetComponent<Animation>().Play("WoodStickTestTube");
        TestTube_VirtualCam.SetActive(true);
        yield return new WaitForSeconds(2);
        NoteAnim.Play("NoteAnim");
        once = true;
        yield return new WaitForSeconds(24);
        Flame.SetActive(false);
        NoteAnim.Play("NoteAnimFinish");
        once2 = true;
        TestTube_VirtualCam.SetActive(false);
        yield return new WaitForSeconds(1);
        MT.enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }

    /// <summary>
    /// Lights the stick by showing the flame and playing its particles; the balloon and test-tube
    /// coroutines later hide the flame again.
    /// </summary>
    void OnFireWoodStick()
    {
        Flame.SetActive(true);
        Flame.GetComponent<ParticleSystem>().Play();
    }
    void OnTestTubeBomb()
    {
        Bomb_PS.Play();
    }
    void OnAirBallonExplode()
    {
        AirBallonExplosion_PS.Play();
    }
}
