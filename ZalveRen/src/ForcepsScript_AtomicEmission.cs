/*
 * Runs the forceps through a flame-test cycle that repeats once per cotton: pick up a cotton from
 * the plate, dip it in the matching solution, hold it in the fire, then drop it in the trash.
 * Between the fire and the trash, InventorySlot handles a table drop. OnCollisionEnter dispatches
 * on the tag of what the dragged forceps touch and on ExperimentStepManager.CurrentStep, and each
 * action runs as a coroutine, most of them wrapped in BeginStep and EndStep. PickOnce,
 * NextSolution and CurrentCotton carry the cycle forward. The static SlotFilled links the table
 * drop to ReturnFireCamera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForcepsScript_AtomicEmission : MonoBehaviour
{
    [Header("TestTubes")]
    public GameObject CopperSulphateTestTube;
    public GameObject LithuimChlorideTestTube;
    public GameObject IornChlorideTestTube;
    public GameObject SoduimChlorideTestTube;
    public GameObject BaruimChlorideTestTube;

    [Header("Materials")]
    public Color CopperSulphateColor;
    public Color IornChlorideColor;

    [Header("Propeties")]
    public List<GameObject> Cottons;
    /// <summary>
    /// Index of the next cotton in Cottons. It also counts pickups, and once it reaches
    /// Cottons.Count the last round has begun.
    /// </summary>
    int CurrentCotton = 0;
    public GameObject ChildCotton;
    public enum SolutionType 
    {
        None,
        CopperSulphate,
        LithuimChloride,
        IornChloride,
        SoduimChloride,
        BaruimChloride
    }
    /// <summary>
    /// Set by the latest dip. ShowFire and ReturnFireCamera pick the fire object from it, and None
    /// matches no case.
    /// </summary>
    public SolutionType Solution_Type;
    public bool CottonWet = false;

    [Header("Fire")]
    public StartFire FireScript;
    public Transform ForcepsFireTransfom;

    /// <summary>
    /// FireScript.state saved while the fire view is open; -1 means nothing is saved.
    /// </summary>
    int CurrentFireState = -1;
    public GameObject FireVirtualCam;
    public GameObject BackButton;

    public GameObject CopperSulphateFire;
    public GameObject LithuimChlorideFire;
    public GameObject IornChlorideFire;
    public GameObject SoduimChlorideFire;
    public GameObject BaruimChlorideFire;

    [Header("Trash")]
    public GameObject Trash;

    [Header("RestartExp")]
    public MainUIManagerAnimator ArabicUI;
    public MainUIManagerEnglish EnglishUI;
    public ExperimentLanguageManager LanguageManager;

    Animation Anim;
    /// <summary>
    /// Blocks any further pickup until the cotton has been dropped in the trash.
    /// </summary>
    bool PickOnce = false;
    Color ChildCottonOriginalColor;
    /// <summary>
    /// Bumped after each pickup, so the nth cotton may only be dipped in the nth solution. After
    /// the second pickup it is 2, which unlocks LithuimChloride at step 11.
    /// </summary>
    int NextSolution = 0;
    MouseTarget2D MouseTarget;

    void Start()
    {
        Anim = GetComponent<Animation>();
        // Kept so DropCottonIntoTrash can restore this colour after a dip has tinted the cotton.
        ChildCottonOriginalColor = ChildCotton.GetComponent<MeshRenderer>().material.color;
        MouseTarget = GetComponent<MouseTarget2D>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Touches are ignored while a step is running and unless the forceps are being dragged.
        if (ExperimentStepManager.Instance.IsCurrentStepRunning())
            return;
        if (!MouseTarget.IsDragged())
            return;
        //Start For Cotton
        if (collision.collider.CompareTag("CottonPlate"))
        {
            // Steps repeat every five. Pickup is at 5, 10, ... 25, the dip at 6, 11, ... 26, the
            // fire at 7, 12, ... 27 and the trash at 9, 14, ... 29; steps 8, 13, ... belong to
            // InventorySlot.
            if (ExperimentStepManager.Instance.CurrentStep == 5 ||
                ExperimentStepManager.Instance.CurrentStep == 10 ||
                ExperimentStepManager.Instance.CurrentStep == 15 ||
                ExperimentStepManager.Instance.CurrentStep == 20 ||
                ExperimentStepManager.Instance.CurrentStep == 25)
            {
                StartCoroutine(PickUpCotton());
            }
        }
        //End For Cotton
        //Start For Solutions
        else if (collision.collider.CompareTag("CopperSulphate"))
        {
            // NextSolution and the step must both match, so touching the wrong tube, or the right
            // one early, does nothing.
            if(NextSolution==1&&ExperimentStepManager.Instance.CurrentStep==6)
            StartCoroutine(CopperSulphateEmmersion());
        }
        else if (collision.collider.CompareTag("LithuimChloride"))
        {
            if (NextSolution == 2 && ExperimentStepManager.Instance.CurrentStep == 11)
                StartCoroutine(LithuimChlorideEmmersion());
        }
        else if (collision.collider.CompareTag("IornChloride"))
        {
            if (NextSolution == 3 && ExperimentStepManager.Instance.CurrentStep == 16)
                StartCoroutine(IornChlorideEmmersion());
        }
        else if (collision.collider.CompareTag("SoduimChloride"))
        {
            if (NextSolution == 4 && ExperimentStepManager.Instance.CurrentStep == 21)
                StartCoroutine(SoduimChlorideEmmersion());
        }
        else if (collision.collider.CompareTag("BaruimChloride"))
        {
            if (NextSolution == 5 && ExperimentStepManager.Instance.CurrentStep == 26)
                StartCoroutine(BaruimChlorideEmmersion());
        }
        //End For Solutions

        //Start For Fire
        if (collision.collider.CompareTag("Fire"))
        {
            // The fire check is a separate if outside the else-if chain above. It needs the burner
            // lit (IsFireActive) as well as a fire step.
            if (ExperimentStepManager.Instance.CurrentStep == 7 && FireScript.IsFireActive ||
                ExperimentStepManager.Instance.CurrentStep == 12 && FireScript.IsFireActive ||
                ExperimentStepManager.Instance.CurrentStep == 17 && FireScript.IsFireActive ||
                ExperimentStepManager.Instance.CurrentStep == 22 && FireScript.IsFireActive ||
                ExperimentStepManager.Instance.CurrentStep == 27 && FireScript.IsFireActive)
            {
                StartCoroutine(ShowFire());
            }
        }
        //End For Fire

        //Start For Trash
        if (collision.collider.CompareTag("trash"))
        {
            if(ExperimentStepManager.Instance.CurrentStep == 9 || 
                ExperimentStepManager.Instance.CurrentStep == 14 ||
                ExperimentStepManager.Instance.CurrentStep == 19 ||
                ExperimentStepManager.Instance.CurrentStep == 24 ||
                ExperimentStepManager.Instance.CurrentStep == 29)
            {
                StartCoroutine(DropCottonIntoTrash());
            }
        }
        //End For Trash
    }

    /// <summary>
    /// Opens the trash and plays the drop animation. After 4 s it closes the trash and gives the
    /// cotton back its original colour before ending the step.
    /// </summary>
    IEnumerator DropCottonIntoTrash()
    {
        ExperimentStepManager.Instance.BeginStep();
        Trash.GetComponent<Animation>().Play("TrashOpen Anim");
        Anim.Play("ForcepsDropDown Anim");
        yield return new WaitForSeconds(4);
        Trash.GetComponent<Animation>().Play("TrashClose Anim");
        ChildCotton.GetComponent<MeshRenderer>().material.color = ChildCottonOriginalColor;
        ExperimentStepManager.Instance.EndStep();
        // PickOnce is cleared only while cottons remain. After the last one it stays true, so no
        // further pickup starts.
        if (CurrentCotton < Cottons.Count)
            PickOnce = false;
    }
    public void ReturnFireCamera()
    {
        // Does nothing until InventorySlot has set SlotFilled with a correct drop. It then undoes
        // ShowFire: it restores FireScript.state, hides the camera, back button and fire object,
        // and lets the forceps be dragged again.
        if(SlotFilled)
        {
            // Cleared first, so a second press returns early instead of repeating the teardown.
            SlotFilled = false;
            ExperimentStepManager.Instance.BeginStep();
            FireScript.state = CurrentFireState;
            CurrentFireState = -1;
            FireVirtualCam.SetActive(false);
            BackButton.SetActive(false);
            GetComponent<MouseTarget2D>().enabled = true;
            switch (Solution_Type)
            {
                case SolutionType.CopperSulphate:
                    CopperSulphateFire.SetActive(false);
                    break;
                case SolutionType.LithuimChloride:
                    LithuimChlorideFire.SetActive(false);
                    break;
                case SolutionType.IornChloride:
                    IornChlorideFire.SetActive(false);
                    break;
                case SolutionType.SoduimChloride:
                    SoduimChlorideFire.SetActive(false);
                    break;
                case SolutionType.BaruimChloride:
                    BaruimChlorideFire.SetActive(false);
                    break;
            }
            // After the last cotton, CurrentCotton equals Cottons.Count, and the reset button for
            // the current language is offered instead of another round.
            if(CurrentCotton>=Cottons.Count)
            {
                Debug.Log("RestartExp Here");
                if (LanguageManager.CurrentLanguage == LanguageType.Arabic)
                {
                    ArabicUI.PlayOpenResetExperimentButton();
                }
                if (LanguageManager.CurrentLanguage == LanguageType.English)
                {
                    EnglishUI.PlayOpenResetExperimentButton();
                }
            }
            ExperimentStepManager.Instance.EndStep();
        }
    }

    public  GameObject[] EnglishTableChoiceSlots;
    public  GameObject[] ArabicTableChoiceSlots;
    private int CurrentSlotIndex = 0;

    /// <summary>
    /// Saves FireScript.state and sets it to -1, disables dragging, snaps the forceps to
    /// ForcepsFireTransfom and switches on the fire camera. After 2 s it shows the back button, the
    /// next table choice slot and the fire object for Solution_Type. It then increments CurrentStep
    /// itself, which brings the cycle to the table-drop step.
    /// </summary>
    IEnumerator ShowFire()
    {
        ExperimentStepManager.Instance.BeginStep();
        CurrentFireState = FireScript.state;
        FireScript.state = -1;
        GetComponent<MouseTarget2D>().enabled = false;
        transform.position = ForcepsFireTransfom.position;
        transform.rotation = ForcepsFireTransfom.rotation;
        FireVirtualCam.SetActive(true);
        yield return new WaitForSeconds(2);
        BackButton.SetActive(true);

        if (LanguageManager.CurrentLanguage == LanguageType.Arabic)
        {
            // CurrentSlotIndex rises once per fire view in the active language, so the fifth view
            // shows slot index 4.
            ArabicTableChoiceSlots[CurrentSlotIndex++].SetActive(true);
        }
        if (LanguageManager.CurrentLanguage == LanguageType.English)
        {
            EnglishTableChoiceSlots[CurrentSlotIndex++].SetActive(true);}
        
        switch (Solution_Type)
        {
            case SolutionType.CopperSulphate:
                CopperSulphateFire.SetActive(true);
                break;
            case SolutionType.LithuimChloride:
                LithuimChlorideFire.SetActive(true);
                break;
            case SolutionType.IornChloride:
                IornChlorideFire.SetActive(true);
                break;
            case SolutionType.SoduimChloride:
                SoduimChlorideFire.SetActive(true);
                break;
            case SolutionType.BaruimChloride:
                BaruimChlorideFire.SetActive(true);
                break;
        }

        ExperimentStepManager.Instance.CurrentStep++;
    }
    IEnumerator PickUpCotton()
    {
        // The pickup animation plays. After 2 s the plate's next cotton is hidden, and 2 s later
        // the step ends and NextSolution rises to unlock the next tube.
        if (!PickOnce)
        {

            //STEPS MANAGMENT
            ExperimentStepManager.Instance.BeginStep();
            PickOnce = true;
            Anim.Play("ForcepsPickUp Anim");
            yield return new WaitForSeconds(2);
            Cottons[CurrentCotton++].SetActive(false);
            yield return new WaitForSeconds(2);
            //STEPS MANAGMENT
            ExperimentStepManager.Instance.EndStep();
            NextSolution++;
        }
    }

    /// <summary>
    /// Static, so one value is shared with InventorySlot, which sets it on a correct drop;
    /// ReturnFireCamera clears it.
    /// </summary>
    public static bool SlotFilled;
    /// <summary>
    /// Disables the tube's drag script while the dip plays. After 1.5 s it tints the cotton with
    /// the colour's alpha forced to 1, and after 1 s more it frees the tube again.
    /// </summary>
    IEnumerator CopperSulphateEmmersion()
    {
        ExperimentStepManager.Instance.BeginStep();
        Solution_Type = SolutionType.CopperSulphate;
        CottonWet = true;
        CopperSulphateTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("Forceps_CooperSulphate Anim");
        yield return new WaitForSeconds(1.5f);
        Color color = CopperSulphateColor;
        ChildCotton.GetComponent<MeshRenderer>().material.color = new Color(color.r, color.g, color.b, 1);
        yield return new WaitForSeconds(1f);
        CopperSulphateTestTube.GetComponent<MouseTarget2D>().enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }
    /// <summary>
    /// The same dip as CopperSulphate but without a tint, since only CopperSulphate and
    /// IornChloride recolour the cotton; it takes 2.5 s in total.
    /// </summary>
    IEnumerator LithuimChlorideEmmersion()
    {
        ExperimentStepManager.Instance.BeginStep();
        Solution_Type = SolutionType.LithuimChloride;
        CottonWet = true;
        LithuimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("Forceps_LithiumChloride Anim");
        yield return new WaitForSeconds(2.5f);
        LithuimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }
    IEnumerator IornChlorideEmmersion()
    {
        ExperimentStepManager.Instance.BeginStep();
        Solution_Type = SolutionType.IornChloride;
        CottonWet = true;
        IornChlorideTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("Forceps_IornChloride Anim");
        yield return new WaitForSeconds(1.5f);
        Color color = IornChlorideColor;
        ChildCotton.GetComponent<MeshRenderer>().material.color = new Color(color.r, color.g, color.b, 1);
        yield return new WaitForSeconds(1f);
        IornChlorideTestTube.GetComponent<MouseTarget2D>().enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }
    IEnumerator SoduimChlorideEmmersion()
    {
        ExperimentStepManager.Instance.BeginStep();
        Solution_Type = SolutionType.SoduimChloride;
        CottonWet = true;
        SoduimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("Forceps_SoduimChloride Anim");
        yield return new WaitForSeconds(2.5f);
        SoduimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }
    IEnumerator BaruimChlorideEmmersion()
    {
        ExperimentStepManager.Instance.BeginStep();
        Solution_Type = SolutionType.BaruimChloride;
        CottonWet = true;
        BaruimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = false;
        Anim.Play("Forceps_BaruimChloride Anim");
        yield return new WaitForSeconds(2.5f);
        BaruimChlorideTestTube.GetComponent<MouseTarget2D>().enabled = true;
        ExperimentStepManager.Instance.EndStep();
    }
}
