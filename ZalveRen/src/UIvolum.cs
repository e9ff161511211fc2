/*
 * Checks a typed volume against a fixed answer in each method. On a match it plays a pipette clip
 * on anim; otherwise it shows that method's own object and plays CorrectValumAnim on anim2.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIvolum : MonoBehaviour
{
    public Animation anim;
    public Animation anim2;
    public Animation anim3;
    public TMP_InputField InputField;
    public GameObject gob;
    public GameObject gob1;

    public GameObject gob2;

    public GameObject gob3;

    public GameObject gob4;
    int UIManager;
    private bool mod = true;
    public void somefuntion()
    {
        // The test is an exact string comparison, so input such as "5 " or "5.0" takes the
        // wrong-answer branch.
        if (InputField.text == "5")
        {
            anim.Play("PipetteAnim");
        }
        else
        {
            gob.SetActive(true);
            anim2.Play("CorrectValumAnim");

        }
    }

    public void somefuntion1()
    {
        if (InputField.text == "7")
        {
            anim.Play("PipetteAnim2");
        }
        else
        {
            gob1.SetActive(true);
            anim2.Play("CorrectValumAnim");

        }
    }

    public void somefuntion2()
    {
        if (InputField.text == "25")
        {
            anim.Play("PipetteAnim3");
        }
        else
        {
            gob2.SetActive(true);
            anim2.Play("CorrectValumAnim");

        }
    }
    public void somefuntion3()
    {
        // somefuntion3 and somefuntion4 both expect 2 and play PipetteAnim3. They differ only in
        // which object a wrong answer shows, gob3 or gob4.
        if (InputField.text == "2")
        {
            anim.Play("PipetteAnim3");
        }
        else
        {
            gob3.SetActive(true);
            anim2.Play("CorrectValumAnim");

        }
    }
    public void somefuntion4()
    {
        if (InputField.text == "2")
        {
            anim.Play("PipetteAnim3");
        }
        else
        {
            gob4.SetActive(true);
            anim2.Play("CorrectValumAnim");

        }
    }

}
