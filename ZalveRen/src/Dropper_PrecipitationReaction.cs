/*
 * Runs the dropper through a fixed sequence of experiment steps: fill from a reagent bottle, drop
 * into a test tube, then empty into the trash. Each branch of OnCollisionEnter checks a step
 * number and a collider tag, increments ExperimentStepManager.Instance.CurrentStep, then starts a
 * timed coroutine that plays animations, particles and object toggles. Lathe's material shows
 * which reagent the dropper holds, and DropperOnTrash restores it. The second-round tube
 * coroutines open a shared observation camera, and ObservationCount together with ReturnButton
 * decides when it closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Dropper_PrecipitationReaction : MonoBehaviour
{
    [Header("TestTubes")]
    public GameObject TestTube1_FeCl3;
    public GameObject TestTube2_AgNo3;
    public GameObject TestTube3_FeCl3;
    public GameObject TestTube4_AgNo3;    

    [Header("Dropper")]
    public GameObject Lathe;                              //refrence for material

    /// <summary>
    /// Played when the dropper empties into a tube, one system for each reagent.
    /// </summary>
    public ParticleSystem FeCl3_PS;
    public ParticleSystem AgNo3_PS;
    public ParticleSystem Na2Co3_PS;
    public ParticleSystem NaCl_PS;

    [Header("Trash")]
    public GameObject Trash;
    
    [Header("FeCl3")]
    public GameObject LiquidFeCl3;
    /// <summary>
    /// A bottle only fills the dropper while its cap's iamoff is true.
    /// </summary>
    public TakeOff FeCl3_CAP;

    [Header("AgNo3")]
    public GameObject LiquidAgNo3;
    public TakeOff AgNo3_CAP;

    [Header("Na2Co3")]
    public GameObject LiquidNa2Co3;
    public TakeOff Na2Co3_CAP;

    [Header("NaCl")]
    public GameObject LiquidNaCl;
    public TakeOff NaCl_CAP;

    [Header("Materials")]
    public Material FeCl3Material;
    public Material AgNo3Material;

    /// <summary>
    /// The renderer's own starting material, cached so that later swaps can be undone.
    /// </summary>
    private Material DropperLatheMaterial;
    private bool once;

    [Header("Camera")]
    public GameObject ObservationCamera;

    [Header("Lerpers")]
    public List<MaterialLerper_PrecipitationReactions> Lerpers;

    [Header("UI")]
    public GameObject ReturnObservationCameraButton;

    // Counts the observation views opened; only the latest one closes the view when its time ends.
    int ObservationCount = 0;

    private void Start()
    {
        // Reading .material gives this renderer its own material instance; it is kept so that
        // DropperOnTrash can put it back after a fill has replaced it.
        DropperLatheMaterial = Lathe.GetComponent<MeshRenderer>().material;
    }

    /// <summary>
    /// Read by the step numbers passed to At, the blocks give this order: 0 fill FeCl3, 1 tube 1, 2
    /// fill FeCl3, 3 tube 3, 4 trash, 5 fill AgNo3, 6 tube 2, 7 fill AgNo3, 8 tube 4, 9 trash, 10
    /// fill Na2Co3, 11 tube 1, 12 fill Na2Co3, 13 tube 2, 14 trash, 15 fill NaCl, 16 tube 3, 17
    /// fill NaCl, 18 tube 4.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        // The blocks are separate ifs, so later blocks are tested after an earlier one has already
        // incremented CurrentStep. For each step, the tag tested at the next step number is a
        // different tag.
        if (ExperimentStepManager.Instance.At(0) || ExperimentStepManager.Instance.At(2))
        {
            if (collision.collider.CompareTag("FeCl3")&&FeCl3_CAP.iamoff)
            {
                // CurrentStep is incremented before the coroutine starts, not when its animation
                // ends.
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillFeCl3());              
            }
                
        }
        if (ExperimentStepManager.Instance.At(1))
        {
            if (collision.collider.CompareTag("TestTube1"))
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillTube1());
            }
        }
        // The trash follows the FeCl3, AgNo3 and Na2Co3 pairs of tubes; no trash step follows the
        // NaCl pair at step 18.
        if (ExperimentStepManager.Instance.At(4) ||
            ExperimentStepManager.Instance.At(9) ||
            ExperimentStepManager.Instance.At(14))
        {
            if (collision.collider.CompareTag("trash"))
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(DropperOnTrash());
            }
        }
        if (ExperimentStepManager.Instance.At(5) ||
            ExperimentStepManager.Instance.At(7))
        {
            if (collision.collider.CompareTag("AgNo3")&& AgNo3_CAP.iamoff)
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillAgNo3());                
            }
        }
        if (ExperimentStepManager.Instance.At(6))
        {
            if (collision.collider.CompareTag("TestTube2"))
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillTube2());
            }
        }
        if (ExperimentStepManager.Instance.At(3))
        {
            if (collision.collider.CompareTag("TestTube3"))
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillTube3());
            }
        }
        if (ExperimentStepManager.Instance.At(8))
        {
            if (collision.collider.CompareTag("TestTube4"))
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillTube4());
            }
        }
        if (ExperimentStepManager.Instance.At(10) ||
            ExperimentStepManager.Instance.At(12))
        {
            if (collision.collider.CompareTag("Na2Co3")&&Na2Co3_CAP.iamoff)
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillNa2Co3());
            }
        }
        if (ExperimentStepManager.Instance.At(11))
        {
            if (collision.collider.CompareTag("TestTube1"))
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillTube1_SecondTime());
            }
        }
        if (ExperimentStepManager.Instance.At(15) ||
            ExperimentStepManager.Instance.At(17))
        {
            if (collision.collider.CompareTag("NaCl")&& NaCl_CAP.iamoff)
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillNaCl());
            }
        }
        if (ExperimentStepManager.Instance.At(13))
        {
            if (collision.collider.CompareTag("TestTube2"))
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillTube2_SecondTime());
            }
        }
        if (ExperimentStepManager.Instance.At(16))
        {
            if (collision.collider.CompareTag("TestTube3"))
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillTube3_SecondTime());
            }
        }
        if (ExperimentStepManager.Instance.At(18))
        {
            if (collision.collider.CompareTag("TestTube4"))
            {
                ExperimentStepManager.Instance.CurrentStep++;
                StartCoroutine(FillTube4_SecondTime());
            }
        }
    }
    /// <summary>
    /// The liquid inside the dropper appears 1 s into the fill animation; nothing runs after the
    /// final 2 s wait.
    /// </summary>
    IEnumerator FillFeCl3()
    {
        GetComponent<Animation>().Play("Dropper_FeCl3");
        yield return new WaitForSeconds(1f);

        LiquidFeCl3.SetActive(true);
        yield return new WaitForSeconds(2f);
    }
    IEnumerator FillAgNo3()
    {
        GetComponent<Animation>().Play("Dropper_AgNo3");
        yield return new WaitForSeconds(1f);

        LiquidAgNo3.SetActive(true);
        yield return new WaitForSeconds(2f);
    }
    IEnumerator FillNa2Co3()
    {
        GetComponent<Animation>().Play("Dropper_Na2Co3");
        yield return new WaitForSeconds(1f);

        LiquidNa2Co3.SetActive(true);
        yield return new WaitForSeconds(2f);
    }
    IEnumerator FillNaCl()
    {
        GetComponent<Animation>().Play("Dropper_NaCl");
        yield return new WaitForSeconds(1f);

        LiquidNaCl.SetActive(true);
        yield return new WaitForSeconds(2f);
    }
    /// <summary>
    /// Timeline: at 0 s the drop animation starts; at 0.5 s the dropper liquid drains and particles
    /// play; at 2 s the tube liquid appears; at 3 s the dropper liquid hides and Lathe takes
    /// FeCl3Material, which stays until the trash step.
    /// </summary>
    IEnumerator FillTube1()
    {
        GetComponent<Animation>().Play("Dropper_DropFeCl3");
        yield return new WaitForSeconds(.5f);
        LiquidFeCl3.GetComponent<Animation>().Play("DropperLiquidUnFill Anim_Percipitation");
        FeCl3_PS.Play();
        yield return new WaitForSeconds(1.5f);
        TestTube1_FeCl3.SetActive(true);
        yield return new WaitForSeconds(1f);
        LiquidFeCl3.SetActive(false);
        Lathe.GetComponent<MeshRenderer>().material = FeCl3Material;
    }
    /// <summary>
    /// Same timeline as FillTube1, using the AgNo3 liquid, particles and material on the second
    /// tube.
    /// </summary>
    IEnumerator FillTube2()
    {
        GetComponent<Animation>().Play("Dropper_DropAgNo3");
        yield return new WaitForSeconds(.5f);
        LiquidAgNo3.GetComponent<Animation>().Play("DropperLiquidUnFill Anim_Percipitation");
        AgNo3_PS.Play();
        yield return new WaitForSeconds(1.5f);
        TestTube2_AgNo3.SetActive(true);
        yield return new WaitForSeconds(1f);
        LiquidAgNo3.SetActive(false);
        Lathe.GetComponent<MeshRenderer>().material = AgNo3Material;
    }
    /// <summary>
    /// Same timeline as FillTube1, but with the _2 dropper animation and the third tube.
    /// </summary>
    IEnumerator FillTube3()
    {
        GetComponent<Animation>().Play("Dropper_DropFeCl3_2");
        yield return new WaitForSeconds(.5f);
        LiquidFeCl3.GetComponent<Animation>().Play("DropperLiquidUnFill Anim_Percipitation");
        FeCl3_PS.Play();
        yield return new WaitForSeconds(1.5f);
        TestTube3_FeCl3.SetActive(true);
        yield return new WaitForSeconds(1f);
        LiquidFeCl3.SetActive(false);
        Lathe.GetComponent<MeshRenderer>().material = FeCl3Material;
    }
    /// <summary>
    /// Same timeline as FillTube2, but with the _2 dropper animation and the fourth tube.
    /// </summary>
    IEnumerator FillTube4()
    {
        GetComponent<Animation>().Play("Dropper_DropAgNo3_2");
        yield return new WaitForSeconds(.5f);
        LiquidAgNo3.GetComponent<Animation>().Play("DropperLiquidUnFill Anim_Percipitation");
        AgNo3_PS.Play();
        yield return new WaitForSeconds(1.5f);
        TestTube4_AgNo3.SetActive(true);
        yield return new WaitForSeconds(1f);
        LiquidAgNo3.SetActive(false);
        Lathe.GetComponent<MeshRenderer>().material = AgNo3Material;
    }
    IEnumerator DropperOnTrash()
    {
        // MouseTarget2D stays off for the 2.5 s trash animation and is turned back on at the end.
        GetComponent<MouseTarget2D>().enabled = false;
        GetComponent<Animation>().Play("Dropper_Trash Anim_periciptionReaction");
        Trash.GetComponent<Animation>().Play("TrashOpen Anim");
        yield return new WaitForSeconds(2.5f);
        Trash.GetComponent<Animation>().Play("TrashClose Anim");
        // Restores the cached starting material that was replaced by FeCl3Material or
        // AgNo3Material.
        Lathe.GetComponent<MeshRenderer>().material = DropperLatheMaterial;  
        GetComponent<MouseTarget2D>().enabled = true;
    }
    /// <summary>
    /// Adds Na2Co3 to the FeCl3 tube, then shows the observation camera for 10 s with a return
    /// button; ReturnButton may close the camera earlier, and a newer observation keeps it open.
    /// </summary>
    IEnumerator FillTube1_SecondTime()
    {
        // Plays the same dropper animation as FillTube1, while the liquid drained is LiquidNa2Co3.
        GetComponent<Animation>().Play("Dropper_DropFeCl3");
        yield return new WaitForSeconds(.5f);
        LiquidNa2Co3.GetComponent<Animation>().Play("DropperLiquidUnFill Anim_Percipitation");
        Na2Co3_PS.Play();
        yield return new WaitForSeconds(1.5f);
        TestTube1_FeCl3.GetComponent<Animation>().Play("TestTube1LiquidAnim 2");
        yield return new WaitForSeconds(1f);
        LiquidNa2Co3.SetActive(false);
        ObservationCamera.SetActive(true);
        // Example: tube 1 opens the camera and takes number 1; if tube 2 opens it before those 10
        // s end, it takes number 2. When the first wait finishes, 1 no longer equals 2, so the
        // camera stays open for the second.
        int Observation = ++ObservationCount;
        yield return new WaitForSeconds(1f);
        TestTube1_FeCl3.GetComponent<Animation>().Play("FeCl3WithNa2Co3Effect");
        ReturnObservationCameraButton.SetActive(true);
        yield return new WaitForSeconds(10f);
        if (Observation == ObservationCount)
        {
            ReturnObservationCameraButton.SetActive(false);
            ObservationCamera.SetActive(false);
        }
    }
    /// <summary>
    /// Same structure as FillTube1_SecondTime, adding Na2Co3 to the AgNo3 tube with its own effect
    /// animation.
    /// </summary>
    IEnumerator FillTube2_SecondTime()
    {
        GetComponent<Animation>().Play("Dropper_DropAgNo3");
        yield return new WaitForSeconds(.5f);
        LiquidNa2Co3.GetComponent<Animation>().Play("DropperLiquidUnFill Anim_Percipitation");
        Na2Co3_PS.Play();
        yield return new WaitForSeconds(1.5f);
        TestTube2_AgNo3.GetComponent<Animation>().Play("TestTube1LiquidAnim 2");
        yield return new WaitForSeconds(1f);
        LiquidNa2Co3.SetActive(false);
        ObservationCamera.SetActive(true);
        int Observation = ++ObservationCount;
        yield return new WaitForSeconds(1f);
        TestTube2_AgNo3.GetComponent<Animation>().Play("AgNo3WithNa2Co3Effect");
        ReturnObservationCameraButton.SetActive(true);
        yield return new WaitForSeconds(10f);
        if (Observation == ObservationCount)
        {
            ReturnObservationCameraButton.SetActive(false);
            ObservationCamera.SetActive(false);
        }
    }
    /// <summary>
    /// Same timing as the other second-round coroutines, draining NaCl into the third tube.
    /// </summary>
    IEnumerator FillTube3_SecondTime()
    {
        GetComponent<Animation>().Play("Dropper_DropFeCl3_2");
        yield return new WaitForSeconds(.5f);
        LiquidNaCl.GetComponent<Animation>().Play("DropperLiquidUnFill Anim_Percipitation");
        NaCl_PS.Play();
        yield return new WaitForSeconds(1.5f);
        TestTube3_FeCl3.GetComponent<Animation>().Play("TestTube1LiquidAnim 2");
        yield return new WaitForSeconds(1f);
        LiquidNaCl.SetActive(false);
        ObservationCamera.SetActive(true);
        int Observation = ++ObservationCount;
        yield return new WaitForSeconds(1f);
        ReturnObservationCameraButton.SetActive(true);
        yield return new WaitForSeconds(10f);
        if (Observation == ObservationCount)
        {
            ReturnObservationCameraButton.SetActive(false);
            ObservationCamera.SetActive(false);
        }
    }
    /// <summary>
    /// Adds NaCl to the fourth tube and plays AgNo3WithNaClEffect before showing the return button.
    /// </summary>
    IEnumerator FillTube4_SecondTime()
    {
        GetComponent<Animation>().Play("Dropper_DropAgNo3_2");
        yield return new WaitForSeconds(.5f);
        LiquidNaCl.GetComponent<Animation>().Play("DropperLiquidUnFill Anim_Percipitation");
        NaCl_PS.Play();
        yield return new WaitForSeconds(1.5f);
        TestTube4_AgNo3.GetComponent<Animation>().Play("TestTube1LiquidAnim 2");
        yield return new WaitForSeconds(1f);
        LiquidNaCl.SetActive(false);
        ObservationCamera.SetActive(true);
        int Observation = ++ObservationCount;
        yield return new WaitForSeconds(1f);
        TestTube4_AgNo3.GetComponent<Animation>().Play("AgNo3WithNaClEffect");
        ReturnObservationCameraButton.SetActive(true);
        yield return new WaitForSeconds(10f);
        if (Observation == ObservationCount)
        {
            ReturnObservationCameraButton.SetActive(false);
            ObservationCamera.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the camera after 2 s, blends the lerpers for 10 s starting 3 s later, then stops them;
    /// the camera is not closed here.
    /// </summary>
    IEnumerator ShowPrecipitations()
    {
        yield return new WaitForSeconds(2f);
        ObservationCamera.SetActive(true);
        yield return new WaitForSeconds(3f);
        for(int i = 0; i < Lerpers.Count; i++)
        {
            // Enabling a lerper lets its Update run, moving its renderer's colour, metallic and
            // smoothness toward materialB.
            Lerpers[i].enabled = true;
        }
        yield return new WaitForSeconds(10f);
        for (int i = 0; i < Lerpers.Count; i++)
        {
            Lerpers[i].enabled = false;
        }
    }

    /// <summary>
    /// Closes the view at once; a pending observation coroutine may later set the same objects
    /// inactive again.
    /// </summary>
    public void ReturnButton()
    {
        ObservationCamera.SetActive(false);
        ReturnObservationCameraButton.SetActive(false);
    }
}
