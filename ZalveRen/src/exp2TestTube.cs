/*
 * Clears the test tube between the two passes. At step 9, touching trash hides the salt sphere and
 * liquid, restores the liquid colour cached in Start, and advances to 10, where the spoon starts
 * again. Update logs the step every frame.
 */
using UnityEngine;

public class exp2TestTube : MonoBehaviour
{
    public GameObject Sphere;
   
    public GameObject Liquid;
    public GameSteps GameSteps;
    Animation anim;
    Color WaterLiquidColor;
    MouseTarget2D MouseTarget;
    public void Start()
    {
        anim = GetComponent<Animation>();
        // Reading material gives this renderer its own copy, so the cached colour belongs to this
        // tube alone.
        WaterLiquidColor = Liquid.GetComponent<MeshRenderer>().material.color;
        MouseTarget = GetComponent<MouseTarget2D>();
    }

    public void Update()
    {
        Debug.Log("Game Steps = " + GameSteps.GameManag.ToString());
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(GameSteps.GameManag == 9)
        {
            if (collision.collider.CompareTag("trash"))
            {
                Sphere.SetActive(false);
                Liquid.SetActive(false);
                GameSteps.GameManag ++;
                Liquid.GetComponent<MeshRenderer>().material.color = WaterLiquidColor;
            }
        }
    }
}
