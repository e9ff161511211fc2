/*
 * Highlights one of five dashboard buttons by tinting its Image light grey (245 on each colour
 * channel) and setting the other four to white (255). ChangeButtonColor maps a
 * LanguageManager.ExperimentDashBoardSections value to the matching highlight method, and the
 * public changeColor methods can also be called directly. Each method writes all five buttons, so
 * no record of the previous highlight is needed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OnClickButtonColor : MonoBehaviour 
{
    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
    public GameObject button4;
    public GameObject button5;
    
    public void ChangeButtonColor(LanguageManager.ExperimentDashBoardSections CurrentSection)
    {
        // Chemistry, Physics and Biology highlight buttons one to three and Explore highlights
        // button five; changeColor4 is not reached from this switch, and any other section value
        // leaves every colour as it was.
        switch (CurrentSection)
        {
            case LanguageManager.ExperimentDashBoardSections.Chemistry:
                changeColor1();
                break;
            case LanguageManager.ExperimentDashBoardSections.Physics:
                changeColor2();
                break;
            case LanguageManager.ExperimentDashBoardSections.Biology:
                changeColor3();
                break;
            case LanguageManager.ExperimentDashBoardSections.Explore:
                changeColor5();
                break;
        }
    }

    public void changeColor1()
    {
        // Color32 takes channels from 0 to 255, so 245 is a slightly darker grey than the 255
        // white of the others, all fully opaque at alpha 255; each button needs an Image component
        // or this throws.
        button1.GetComponent<Image>().color = new Color32(245, 245, 245, 255);
        button2.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button3.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button4.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button5.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void changeColor2()
    {
        button1.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button2.GetComponent<Image>().color = new Color32(245, 245, 245, 255);
        button3.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button4.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button5.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void changeColor3()
    {
        button1.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button2.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button3.GetComponent<Image>().color = new Color32(245, 245, 245, 255);
        button4.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button5.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void changeColor4()
    {
        button1.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button2.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button3.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button4.GetComponent<Image>().color = new Color32(245, 245, 245, 255);
        button5.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void changeColor5()
    {
        button1.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button2.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button3.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button4.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button5.GetComponent<Image>().color = new Color32(245, 245, 245, 255);
    }
}
