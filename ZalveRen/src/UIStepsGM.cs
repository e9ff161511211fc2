/*
 * Polls GS.GameManag every frame and switches UI objects on at particular step values. start
 * through start5 are activated at steps 4, 7, 9, 11, 17 and 19. The gob panels advance one at a
 * time at steps 12, 13 and 21, each hiding the previous one. Nothing here deactivates a start
 * object, so each stays on after its step has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStepsGM : MonoBehaviour
{
    public GameSteps GS;
    public GameObject gob;
    public GameObject gob1;
    public GameObject gob2;
    public GameObject gob3;
    public GameObject start;
    public GameObject start1;
    public GameObject start2;
    public GameObject start3;
    public GameObject start4;
    public GameObject start5;
    public GameObject start6;

    private void Update()
    {
        if (GS.GameManag == 4)
        {
            start.SetActive(true);
        }
        if (GS.GameManag == 7)
        {
            start1.SetActive(true);
        }
        if (GS.GameManag == 9)
        {
            start2.SetActive(true);
        }
        if (GS.GameManag == 11)
        {
            start3.SetActive(true);
        }
        if (GS.GameManag == 17)
        {
            start4.SetActive(true);
        }
        if (GS.GameManag == 19)
        {
            start5.SetActive(true);
        }

       
        

        // These calls repeat every frame while the value holds; setting the same active state
        // again changes nothing.
        if (GS.GameManag == 12)
        {
            gob.SetActive(false);
            gob1.SetActive(true);
           
           

        }
        if (GS.GameManag == 13)
        {
            gob1.SetActive(false);
            gob2.SetActive(true);
            

        }
        if (GS.GameManag == 21)
        {
            gob2.SetActive(false);
            gob3.SetActive(true);
            // Step 21 also activates start4 again, the object first turned on at step 17.
            start4.SetActive(true);

        }





    }
}
