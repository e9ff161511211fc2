/*
 * Drives a magnesium sulphate pipette. When it touches a metal plate that the experiment manager
 * marks as unfilled, it runs a timed coroutine for that plate. Each coroutine marks the plate
 * filled, records MagnesiumSulphate as its liquid state and blocks click handling. It then plays a
 * pour animation, shows particles and the manager's result object, plays a return animation and
 * releases the clicks. The static Mgs_StopMouseTargetRayCast flag stays true for about 4.1 seconds
 * of this sequence and is shared by every instance.
 */
using System.Collections;
using UnityEngine;

public class MgSPipetteScript : MonoBehaviour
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
   /// Static, so a pour on any instance sets it for all of them. It is cleared only near the end of
   /// a coroutine.
   /// </summary>
   public static bool Mgs_StopMouseTargetRayCast;

    // Start is called before the first frame update
    void Start()
    {

       // Both components must be on this same object, because the coroutines call them directly.
       Anim=gameObject.GetComponent<Animation>();
       MouseTargetScript=gameObject.GetComponent<OnClickDisplacementExp>();
     
      

    }

    void OnCollisionEnter(Collision collision)
    {
        // The branches are exclusive, so one collision starts at most one coroutine. The Filled
        // checks let each plate take only one solution, from whichever pipette reaches it first,
        // since the zinc sulphate pipette sets the same flags.
        if(collision.collider.CompareTag("IornPlate") && ExpMang.IornPlateFilled==false)
        {


            StartCoroutine(MgSulphateWithIorn());
           


        }
        else if(collision.collider.CompareTag("MagnesiumPlate") && ExpMang.MagnesiumPlateFilled==false)
        {

            StartCoroutine(MgSulphateWithMagnesium());
        }

        else if(collision.collider.CompareTag("CopperPlate") && ExpMang.CopperPlateFilled==false)
        {

            StartCoroutine(MgSulphateWithCopper());
        }
        else if(collision.collider.CompareTag("ZnPlate") && ExpMang.ZincPlateFilled==false)
        {

           StartCoroutine(MgSulphateWithZn());
        }
    }
    
      IEnumerator MgSulphateWithIorn()
    {
      
        // The filled flag is set before the first yield. Further contacts with this plate during
        // the animation therefore fail the check in OnCollisionEnter and start no second
        // coroutine.
        Mgs_StopMouseTargetRayCast=true;
        ExpMang.IornPlateFilled=true;
        ExpMang.IornPlate_LiquidState= DisplacmentReactionExpManager.SolutionState.MagnesiumSulphate;
        MouseTargetScript.enabled=false;
        Anim.Play("Mgs_iron");
        yield return new WaitForSeconds(1);
        // Particles and the result object appear 1 second in, after the pour animation has run,
        // and the particles stay for 2 seconds.
        Iorn_PS.SetActive(true);
        ExpMang.Iorn_MagnesiumSulphate.SetActive(true);
       
        yield return new WaitForSeconds(2);
        Iorn_PS.SetActive(false);
        // Click handling is re-enabled for only 0.1 seconds, then disabled again for the return
        // animation.
        MouseTargetScript.enabled=true;
    
     
        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled=false;
        Anim.Play("Mgs_ReturnLiquid");
 
        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled=true;
        // Released 1 second into the return animation. The final 2-second wait changes no state.
        Mgs_StopMouseTargetRayCast=false;
        yield return new WaitForSeconds(2);
    }

     IEnumerator MgSulphateWithMagnesium()
    {
      
        Mgs_StopMouseTargetRayCast=true;
        ExpMang.MagnesiumPlateFilled=true; 
        // Same sequence as the iron case, using the magnesium plate's flag, state, clip and
        // objects.
        ExpMang.MagnesiumPlate_LiquidState= DisplacmentReactionExpManager.SolutionState.MagnesiumSulphate;
        MouseTargetScript.enabled=false;
        Anim.Play("Mgs_Mg");
        yield return new WaitForSeconds(1);
         Magnesium_PS.SetActive(true);
        ExpMang.Magnesium_MagnesiumSulphate.SetActive(true);
        
        yield return new WaitForSeconds(2);
        Magnesium_PS.SetActive(false);
        MouseTargetScript.enabled=true;
    
     
        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled=false;
        Anim.Play("Mgs_ReturnLiquid");
 
        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled=true;
        Mgs_StopMouseTargetRayCast=false;
        yield return new WaitForSeconds(2);
    }
       IEnumerator MgSulphateWithCopper()
    {
      
        Mgs_StopMouseTargetRayCast=true;
        ExpMang.CopperPlateFilled=true; 
        // Same sequence for the copper plate.
        ExpMang.CopperPlate_LiquidState= DisplacmentReactionExpManager.SolutionState.MagnesiumSulphate;
        MouseTargetScript.enabled=false;
        Anim.Play("Mgs_Copper");
        yield return new WaitForSeconds(1);
         Copper_PS.SetActive(true);
        ExpMang.Copper_MagnesiumSulphate.SetActive(true);
        
        yield return new WaitForSeconds(2);
        Copper_PS.SetActive(false);
        MouseTargetScript.enabled=true;
    
     
        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled=false;
        Anim.Play("Mgs_ReturnLiquid");
 
        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled=true;
        Mgs_StopMouseTargetRayCast=false;
        yield return new WaitForSeconds(2);
    }
       IEnumerator MgSulphateWithZn()
    {
      
        Mgs_StopMouseTargetRayCast=true;
        ExpMang.ZincPlateFilled=true;
        // Same sequence for the zinc plate.
        ExpMang.ZincPlate_LiquidState= DisplacmentReactionExpManager.SolutionState.MagnesiumSulphate;
        MouseTargetScript.enabled=false;
        Anim.Play("Mgs_Zinc");
        yield return new WaitForSeconds(1);
    
        Zinc_PS.SetActive(true);
         ExpMang.Zinc_MagnesiumSulphate.SetActive(true);
       
        yield return new WaitForSeconds(2);
        Zinc_PS.SetActive(false);
        MouseTargetScript.enabled=true;
    
     
        yield return new WaitForSeconds(0.1f);
        MouseTargetScript.enabled=false;
        Anim.Play("Mgs_ReturnLiquid");
 
        yield return new WaitForSeconds(1);
        MouseTargetScript.enabled=true;
        Mgs_StopMouseTargetRayCast=false;
        yield return new WaitForSeconds(2);
    }

}
