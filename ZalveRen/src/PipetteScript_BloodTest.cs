/*
 * Drives the pipette through steps 1 to 5 of the experiment. While the pipette is empty, Update
 * sets the step to 1 when a tube is raised and to 0 otherwise. Touching a BloodSample at step 1
 * draws the raised tube's blood, moves to step 2 and lowers that tube. Steps 2, 3 and 4 drop blood
 * into the right, middle and left dishes, each wrapped in BeginStep and EndStep, and step 5
 * empties the pipette into the trash and advances to step 6, where the droppers act. All
 * collisions are ignored while PenScript_BloodTest.UseHisBlood is set.
 */
using System.Collections;
using UnityEngine;

public class PipetteScript_BloodTest : MonoBehaviour
{
    // Blood is None at first
    public BloodSampleType SampleType = BloodSampleType.None;

    public GameObject BloodColumn;

    public BloodSamplesManagerScript BloodSamplesManager;

    public GameObject Blood_PS;

    public GameObject RightPlateSample;
    public GameObject MiddlePlateSample;
    public GameObject LeftPlateSample;

    public GameObject PipetteGlass;
    public Material PipetteGlassOriginalMaterial;
    public Material PipetteGlassDirtyMaterial;

    public GameObject TrashDoor;

    public ExpManagerScript_BloodTestNew ExpManag;

    GameObject Sample;

    [System.NonSerialized]
    public bool Filled = false;

    private MouseTarget2D MouseTarget2D;

    private void Start()
    {
        MouseTarget2D = GetComponent<MouseTarget2D>();
    }
    void OnCollisionEnter(Collision collision)
    {
        if (PenScript_BloodTest.UseHisBlood)
        {
            return;
        }

        // Pick Up Blood Sample

        if (ExperimentStepManager.Instance.At(1))
        {
            if (collision.collider.CompareTag("BloodSample"))
            {
                Filled = true;
                ExpManag.SampleType = SampleType;
                // The sample comes from the raised tube via SampleTypeUp; the touched collider
                // only has to carry the BloodSample tag.
                int SampleIndex = BloodSamplesManager.FromSampleTypeToIndex(ChooseBloodSampleScript.SampleTypeUp);

                Sample = BloodSamplesManager.BloodSamples[SampleIndex];
                SampleType = Sample.GetComponent<ChooseBloodSampleScript>().SampleType;
                // For example, an AB_Minus tube gives "AB-", so the clip played is "Pipette Anim
                // AB-".
                string SampleName = Sample.GetComponent<ChooseBloodSampleScript>().FromSampleTypeToString(SampleType);

                StartCoroutine(PickUpBloodSample(SampleName));
            }
        }

        // Drop Blood In Right Dish

        if (ExperimentStepManager.Instance.At(2))
        {
            if (collision.collider.CompareTag("RightPlate") && !ExperimentStepManager.Instance.IsCurrentStepRunning())
            {
                StartCoroutine(PipetteDropPlate(RightPlateSample, "PipetteRightPlate Anim", "BloodColumn Down TopThird"));
            }
        }

        // Drop Blood In Middle Dish

        if (ExperimentStepManager.Instance.At(3))
        {
            if (collision.collider.CompareTag("MiddlePlate") && !ExperimentStepManager.Instance.IsCurrentStepRunning())
            {
                StartCoroutine(PipetteDropPlate(MiddlePlateSample, "PipetteMiddlePlate Anim", "BloodColumn Down MiddleThird"));
            }
        }

        // Drop Blood In Left Dish

        if (ExperimentStepManager.Instance.At(4))
        {
            if (collision.collider.CompareTag("LeftPlate") && !ExperimentStepManager.Instance.IsCurrentStepRunning())
            {
                StartCoroutine(PipetteDropPlate(LeftPlateSample, "PipetteLeftPlate Anim", "BloodColumn Down BottomThird"));
            }
        }

        // Drop Blood In Trash

        if (ExperimentStepManager.Instance.At(5))
        {
            if (collision.collider.CompareTag("trash"))
            {
                StartCoroutine(PipetteDropTrash());
                // The step advances on contact, not after the 2 s trash clip, so the droppers can
                // act at once.
                ExperimentStepManager.Instance.CurrentStep++;
            }
        }
    }

    IEnumerator PickUpBloodSample(string SampleTypeName)
    {
        PenScript_BloodTest.once = true;

        string AnimationClipName = "Pipette Anim " + SampleTypeName;
        gameObject.GetComponent<Animation>().Play(AnimationClipName);

        // After 1 s the blood column appears in the pipette; 1.5 s later the step becomes 2 and
        // the source tube is lowered.
        yield return new WaitForSeconds(1);

        BloodColumn.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        ExperimentStepManager.Instance.CurrentStep = 2;

        // Runs on the tube's own component; its put-down sets CanInteract true after 2 s, but
        // Update forces it false again each frame while Filled.
        StartCoroutine(Sample.GetComponent<ChooseBloodSampleScript>().RunPutDownAnimForSpecificSample(SampleType));
    }

    IEnumerator PipetteDropPlate(GameObject PlateSample, string PipetteAnimClipName, string BloodColumnClipName)
    {
        // The step runs while the drop plays, so a second touch of the same dish starts no second drop.
        ExperimentStepManager.Instance.BeginStep();
        gameObject.GetComponent<Animation>().Play(PipetteAnimClipName);
        BloodColumn.GetComponent<Animation>().Play(BloodColumnClipName);

        Blood_PS.SetActive(true);

        yield return new WaitForSeconds(1);

        PlateSample.SetActive(true);

        yield return new WaitForSeconds(1);

        Blood_PS.SetActive(false);

        // Each drop takes 2.5 s: particles show from 0 to 2 s, and the dish sample is visible from
        // 1 s.
        yield return new WaitForSeconds(0.5f);

        ExperimentStepManager.Instance.EndStep();
        // The glass turns dirty only when the step manager reports step 5 once this drop has
        // ended, which is where the trash step begins.
        if (ExperimentStepManager.Instance.At(5))
        {
            PipetteGlass.GetComponent<MeshRenderer>().material = PipetteGlassDirtyMaterial;
        }
    }

    IEnumerator PipetteDropTrash()
    {
        // Hides the blood column and re-enables its renderer; the clean glass returns once the 2 s
        // trash clip has played.
        BloodColumn.SetActive(false);
        BloodColumn.GetComponent<MeshRenderer>().enabled = true;

        TrashDoor.GetComponent<Animation>().Play("TrashOpen Anim");

        gameObject.GetComponent<Animation>().Play("PipetteOnTrash Anim");

        yield return new WaitForSeconds(2f);

        TrashDoor.GetComponent<Animation>().Play("TrashClose Anim");

        PipetteGlass.GetComponent<MeshRenderer>().material = PipetteGlassOriginalMaterial;
    }

    void Update()
    {
        // Every frame while the pipette is empty and UseHisBlood is off, the step follows
        // SampleTypeUp: raising a tube gives 1 and lowering it gives 0.
        if (!Filled)
        {
            if (PenScript_BloodTest.UseHisBlood == false)
            {
                if (ChooseBloodSampleScript.SampleTypeUp != BloodSampleType.None)
                {
                    ExperimentStepManager.Instance.CurrentStep = 1;
                }
                else
                {
                    ExperimentStepManager.Instance.CurrentStep = 0;
                }
            }
        }
        else
        {
            ChooseBloodSampleScript.CanInteract = false;
        }
    }

    private void OnDestroy()
    {
        // Puts the clean glass material back, for example when a scene load destroys the pipette.
        PipetteGlass.GetComponent<MeshRenderer>().material = PipetteGlassOriginalMaterial;
    }
}
