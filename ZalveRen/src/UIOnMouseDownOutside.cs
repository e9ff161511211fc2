/*
 * Fires the animator's Start trigger when the left button is pressed outside targetUI's rectangle
 * while IsOpen is true; Opened and Closed set that flag.
 */
using UnityEngine;

public class UIOnMouseDownOutside : MonoBehaviour
{
    public GameObject targetUI;
    public Animator anim;
    public bool IsOpen;
    public void Opened()
    {
        IsOpen = true ;
    }
    public void Closed()
    {

        IsOpen = false ;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 touchPos;
            touchPos = Input.mousePosition;

            if (!RectTransformUtility.RectangleContainsScreenPoint(targetUI.GetComponent<RectTransform>(), touchPos))
            {
                
                // IsOpen is not cleared here. It stays true until Closed is called, so each
                // further outside click sets the trigger again.
                if(IsOpen == true)
                {

                    
                    anim.SetTrigger("Start");


                }
                
                    
                
                
            }
        }
    }
}
