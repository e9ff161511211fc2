/*
 * Starts the UI-IntoChildAnim state on the assigned Animator whenever StartAnimation is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUIManagerStartAnim : MonoBehaviour
{
    public Animator anim;



    public void StartAnimation()
    {
        anim.Play("UI-IntoChildAnim");
    }
}
