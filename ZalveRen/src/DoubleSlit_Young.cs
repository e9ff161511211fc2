/*
 * Dragging this object moves it along x within MinX..MaxX and turns that position into a Distance
 * from 10 to 40 cm. It derives HemWidth from that distance, scales Hems to match, and shows the
 * distance in a label until the mouse is released.
 */
using TMPro;
using UnityEngine;

public class DoubleSlit_Young : MonoBehaviour
{
    public float MinX, MaxX, Distance, HemWidth;
    public GameObject Hems;
    public float HemMinScaleX, HemMaxScaleX;
    float t;

    [Header("UI")]
    public GameObject Distance_UI_Lable;
    public TMP_Text Distance_UI_Text;

    [Header("GameManager")]
    public GameSteps GameSteps;

    private void OnMouseDrag()
    {
        // Any positive step counter is set to 2 as soon as the slit is dragged.
        if (GameSteps.GameManag > 0)
            GameSteps.GameManag = 2;

        Vector3 NextPos = transform.position;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit Hit;

        if (Physics.Raycast(ray, out Hit))
        {
            NextPos.x = Hit.point.x;    
        } 

        NextPos.x = Mathf.Clamp(NextPos.x, MinX, MaxX);
        
        // At MinX the fraction is 0, so after the flip t is 1 and Distance is 40 cm. At MaxX the
        // result is 10 cm, and at the midpoint it is 25 cm.
        Distance = (NextPos.x - MinX) / (MaxX - MinX);
        Distance = 1 - Distance;
        t = Distance;
        Distance = (Distance * 30) + 10;

        transform.position = NextPos;

        HemWidth = Distance * 0.917f / 141.8f;

        Vector3 HemsScale = Hems.transform.localScale;
        HemsScale.x = Mathf.Lerp(HemMinScaleX, HemMaxScaleX, t);
        Hems.transform.localScale = HemsScale;

        Distance_UI_Text.text = Distance.ToString("N2") + " cm";
        Distance_UI_Lable.SetActive(true);
    }

    private void OnMouseUp()
    {
        Distance_UI_Lable.SetActive(false);
    }
}
