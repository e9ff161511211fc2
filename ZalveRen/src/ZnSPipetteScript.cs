/*
 * Drives a zinc sulphate pipette. Touching a metal plate that the experiment manager has not
 * marked filled starts a coroutine for that plate. Each coroutine claims the plate, stores
 * ZincSulphate as its liquid state, and shows the manager's zinc sulphate result object with
 * particles. It plays a pour animation and then a return animation while click handling is mostly
 * switched off. The static Zins_StopMouseTargetRayCast flag stays true from a coroutine's first
 * line until about 4.1 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ZnSPipetteScript : MonoBehaviour
{
    
    Animation Anim;
    OnClickDisplacementExp MouseTargetScript;
    [Header("Manager")]
    public DisplacmentReactionExpManager ExpMang;

    //Particles
    [Header("Particles")]
    public GameObject Iorn_PS;
    public GameObject Magnesium_PS;
    public GameObject Copper_PS;
    public GameObject Zinc_PS;

    /// <summary>
    /// Static and separate from the magnesium sulphate pipette's flag, so it reflects only zinc
    /// sulphate pours, across all instances.
    /// </summary>
    public static bool Zins_StopMouseTargetRayCast;
    // Start is called before the first frame update
    void Start()
    {

        Anim = gameObject.GetComponent<Animation>();
        MouseTargetScript = gameObject.GetComponent<OnClickDisplacementExp>();

    }

    private void OnCollisionEnter(Collision collision)
    {
        // These are the same Filled flags the magnesium sulphate pipette sets, so a plate filled
        // by either pipette ignores the other. The else-if chain keeps it to one coroutine per
        // collision.
        if (collision.collider.CompareTag("IornPlate") && ExpMang.IornPlateFilled == false)
        {


            StartCoroutine(ZnSulphateWithIorn());



        }
        else if (collision.collider.CompareTag("MagnesiumPlate") && ExpMang.MagnesiumPlateFilled == false)
        {

            StartCoroutine(ZnSulphateWithMagnesium());
        }

        else if (collision.collider.CompareTag("CopperPlate") && ExpMang.CopperPlateFilled == false)
        {

            StartCoroutine(ZnSulphateWithCopper());
        }
        else if (collision.collider.CompareTag("ZnPlate") && ExpMang.ZincPlateFilled == false)
        {

            StartCoroutine(ZnSulphateWithZn());
        }
    }

    IEnumerator ZnSulphateWithIorn()
    {

        Zins_StopMouseTargetRayCast = true;
        // Set before any yield, so repeated contacts during the sequence are rejected in
        // OnCollisionEnter.
        ExpMang.IornPlateFilled = true;
        ExpMang.IornPlate_LiquidState = DisplacmentReactionExpManager.SolutionState.ZincSulphate;
        MouseTargetScript.enabled = false;
        // Animation.Play finds clips by exact name, case included, so these names must match the
        // clips on this object's Animation component.
        Anim.Play("ZnS_iron");
        // The sequence runs a 1-second pour, 2 seconds of particles, 0.1 seconds with clicks
        // enabled and a 1-second return before the flag clears.
        yield return new WaitForSeconds(1);
        Iorn_PS.SetActive(true);
        ExpMang.Iorn_ZincSulphate.SetActive(true);
        yield return new WaitForSeconds(2);
        Iorn_PS.SetActive(false);
        MouseTargetScript.enabled = true;
        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled = false;
        Anim.Play("Zns_ReturnLiquid");
        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled = true;
        Zins_StopMouseTargetRayCast = false;
        // This last wait changes nothing before the coroutine ends.
        yield return new WaitForSeconds(2);
    }

    IEnumerator ZnSulphateWithMagnesium()
    {

        Zins_StopMouseTargetRayCast = true;
        ExpMang.MagnesiumPlateFilled = true;
        // Same sequence as the iron case, for the magnesium plate.
        ExpMang.MagnesiumPlate_LiquidState = DisplacmentReactionExpManager.SolutionState.ZincSulphate;
        MouseTargetScript.enabled = false;
        Anim.Play("ZnS_Mg");
        yield return new WaitForSeconds(1);
        Magnesium_PS.SetActive(true);
        ExpMang.Magnesium_ZincSulphate.SetActive(true);
        yield return new WaitForSeconds(2);
        Magnesium_PS.SetActive(false);
        MouseTargetScript.enabled = true;

        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled = false;
        Anim.Play("Zns_ReturnLiquid");

        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled = true;
        Zins_StopMouseTargetRayCast = false;
        yield return new WaitForSeconds(2);
    }
    IEnumerator ZnSulphateWithCopper()
    {

        Zins_StopMouseTargetRayCast = true;
        ExpMang.CopperPlateFilled = true;
        // Same sequence for the copper plate.
        ExpMang.CopperPlate_LiquidState = DisplacmentReactionExpManager.SolutionState.ZincSulphate;
        MouseTargetScript.enabled = false;
        Anim.Play("ZnS_Copper");
        yield return new WaitForSeconds(1);
        Copper_PS.SetActive(true);
        ExpMang.Copper_ZincSulphate.SetActive(true);
        yield return new WaitForSeconds(2);
        Copper_PS.SetActive(false);
        MouseTargetScript.enabled = true;


        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled = false;
        Anim.Play("Zns_ReturnLiquid");

        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled = true;
        Zins_StopMouseTargetRayCast = false;
        yield return new WaitForSeconds(2);
    }
    IEnumerator ZnSulphateWithZn()
    {

        Zins_StopMouseTargetRayCast = true;
        ExpMang.ZincPlateFilled = true;
        // Same sequence for the zinc plate.
        ExpMang.ZincPlate_LiquidState = DisplacmentReactionExpManager.SolutionState.ZincSulphate;
        MouseTargetScript.enabled = false;
        Anim.Play("ZnS_Zinc");
        yield return new WaitForSeconds(1);

        Zinc_PS.SetActive(true);
        ExpMang.Zinc_ZincSulphate.SetActive(true);
        yield return new WaitForSeconds(2);
        Zinc_PS.SetActive(false);
        MouseTargetScript.enabled = true;


        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled = false;
        Anim.Play("Zns_ReturnLiquid");

        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled = true;
        Zins_StopMouseTargetRayCast = false;
        yield return new WaitForSeconds(2);
    }
}
