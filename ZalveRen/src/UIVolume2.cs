/*
 * Checks the typed volume: exactly the text 10 plays PipetteAnim, and any other text shows gob and
 * plays CorrectValumAnim.
 */
using UnityEngine;
using TMPro;

public class UIVolume2 : MonoBehaviour
{
    public Animation anim;
    public Animation anim2;
    public TMP_InputField InputField;
    public GameObject gob;

    public void somefuntion()
    {
        if (InputField.text == "10")
        {
            anim.Play("PipetteAnim");
        }
        else
        {
            gob.SetActive(true);
            anim2.Play("CorrectValumAnim");
        }
    }
}
