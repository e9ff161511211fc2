/*
 * Pours iron sulphate into whichever unfilled dish this pipette collides with, using the same tag
 * checks and timing as the copper sulphate pipette. Each coroutine marks the dish filled on
 * DisplacmentReactionExpManager and records IornSulphate as its state. It then plays the pour
 * animation, shows particles and that dish's iron sulphate liquid, and plays the return animation.
 * The drag script on this object is switched off during animations. The manager dispatches the
 * recorded state for the iron, magnesium and zinc plates once all four dishes are filled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IornSPipetteScript : MonoBehaviour
{
    Animation Anim;
    OnClickDisplacementExp MouseTargetScript;
    [Header("Manager")]
    public DisplacmentReactionExpManager ExpMang;

    [Header("Particles")]
    public GameObject Iorn_PS;
    public GameObject Magnesium_PS, Copper_PS, Zinc_PS;
    /// <summary>
    /// Static and public, so every instance shares one value that any script can read; it is true
    /// from the start of a pour until the return animation ends, independent of the copper
    /// pipette's flag.
    /// </summary>
    public static bool Iorns_StopMouseTargetRayCast;
    void Start()
    {
        Anim = GetComponent<Animation>();
        MouseTargetScript = GetComponent<OnClickDisplacementExp>();

    }


    /// <summary>
    /// Only the first matching branch runs, and a dish already filled by either pipette is skipped,
    /// because both pipettes write the same manager flags.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("IornPlate") && ExpMang.IornPlateFilled == false)
        {
            StartCoroutine(IornSulphateWithIorn());
        }
        else if (collision.collider.CompareTag("MagnesiumPlate") && ExpMang.MagnesiumPlateFilled == false)
        {
            StartCoroutine(IornSulphateWithMagnesium());
        }
        else if (collision.collider.CompareTag("CopperPlate") && ExpMang.CopperPlateFilled == false)
        {
            StartCoroutine(IornSulphateWithCopper());
        }
        else if (collision.collider.CompareTag("ZnPlate") && ExpMang.ZincPlateFilled == false)
        {
            StartCoroutine(IornSulphateWithZn());
        }
    }
    /// <summary>
    /// The plate is claimed before any yield, so repeated contacts during the pour are ignored.
    /// After 1 s the particles and the iron dish's liquid appear, and 2 s later the particles hide.
    /// The drag script is enabled for 0.1 s so its Update runs a few frames. It is then disabled
    /// for the 1 s return animation, after which dragging and the flag are restored.
    /// </summary>
    IEnumerator IornSulphateWithIorn()
    {
        Iorns_StopMouseTargetRayCast = true;

        ExpMang.IornPlateFilled = true;
        ExpMang.IornPlate_LiquidState = DisplacmentReactionExpManager.SolutionState.IornSulphate;
        MouseTargetScript.enabled = false;
        Anim.Play("IornS_iron");
        yield return new WaitForSeconds(1);
        Iorn_PS.SetActive(true);
        ExpMang.Iorn_IornSulphate.SetActive(true);
        yield return new WaitForSeconds(2);
        Iorn_PS.SetActive(false);
        MouseTargetScript.enabled = true;
        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled = false;
        Anim.Play("IornS_ReturnLiquid");
        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled = true;
        Iorns_StopMouseTargetRayCast = false;
        yield return new WaitForSeconds(2);
    }
    /// <summary>
    /// Same sequence for the magnesium plate.
    /// </summary>
    IEnumerator IornSulphateWithMagnesium()
    {
        Iorns_StopMouseTargetRayCast = true;
        ExpMang.MagnesiumPlateFilled = true;
        ExpMang.MagnesiumPlate_LiquidState = DisplacmentReactionExpManager.SolutionState.IornSulphate;
        MouseTargetScript.enabled = false;
        Anim.Play("IornS_Mg");
        yield return new WaitForSeconds(1);
        Magnesium_PS.SetActive(true);
        ExpMang.Magnesium_IornSulphate.SetActive(true);
        yield return new WaitForSeconds(2);
        Magnesium_PS.SetActive(false);
        MouseTargetScript.enabled = true;
        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled = false;
        Anim.Play("IornS_ReturnLiquid");
        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled = true;
        Iorns_StopMouseTargetRayCast = false;
        yield return new WaitForSeconds(2);
    }
    /// <summary>
    /// Same sequence for the copper plate; Update has no reaction for this dish.
    /// </summary>
    IEnumerator IornSulphateWithCopper()
    {
        Iorns_StopMouseTargetRayCast = true;
        ExpMang.CopperPlateFilled = true;
        ExpMang.CopperPlate_LiquidState = DisplacmentReactionExpManager.SolutionState.IornSulphate;
        MouseTargetScript.enabled = false;
        Anim.Play("IornS_Copper");
        yield return new WaitForSeconds(1);
        Copper_PS.SetActive(true);
        ExpMang.Copper_IornSulphate.SetActive(true);
        yield return new WaitForSeconds(2);

        Copper_PS.SetActive(false);
        MouseTargetScript.enabled = true;
        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled = false;
        Anim.Play("IornS_ReturnLiquid");
        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled = true;
        Iorns_StopMouseTargetRayCast = false;
        yield return new WaitForSeconds(2);
    }
    /// <summary>
    /// Same sequence for the zinc plate and the zinc dish's iron sulphate liquid.
    /// </summary>
    IEnumerator IornSulphateWithZn()
    {
        Iorns_StopMouseTargetRayCast = true;
        ExpMang.ZincPlateFilled = true;
        ExpMang.ZincPlate_LiquidState = DisplacmentReactionExpManager.SolutionState.IornSulphate;
        MouseTargetScript.enabled = false;
        Anim.Play("IornS_Zinc");
        yield return new WaitForSeconds(1);
        Zinc_PS.SetActive(true);
        ExpMang.Zinc_IornSulphate.SetActive(true);
        yield return new WaitForSeconds(2);
        Zinc_PS.SetActive(false);
        MouseTargetScript.enabled = true;
        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled = false;
        Anim.Play("IornS_ReturnLiquid");
        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled = true;
        Iorns_StopMouseTargetRayCast = false;
        yield return new WaitForSeconds(2);
    }
}
