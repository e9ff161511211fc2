/*
 * Hides gob when idkwhatiamdoing is called while the scroll view sits at or within 5% of its
 * bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class testingshit : MonoBehaviour
{
    public ScrollRect myScrollRect;
    public GameObject gob;

    public void idkwhatiamdoing()
    {
        if(myScrollRect.verticalNormalizedPosition <= .05f)
        {
            gob.SetActive(false);
        }

      
    }
}
