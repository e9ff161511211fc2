/*
 * Animates the multimeter reading toward To. Start parses the current text, and Update lerps
 * toward To, snapping to it once within 0.5. Every frame it writes the value with two decimals.
 */
using TMPro;
using UnityEngine;

public class RaiseVoltageScript_VoltaicCells : MonoBehaviour
{
    public TMP_Text MultimeterText;
    public float To = 120.3f;
    public float Speed = 10f;

    float from;
    float value;
    
    void Start()
    {
        value = float.Parse(MultimeterText.text);
    }

    void Update()
    {
        if (value != To)
        {
            if (Mathf.Abs(value - To) > 0.5f)
            {
                value = Mathf.Lerp(value, To, Time.deltaTime * Speed);
            }
            else
            {
                value = To;
            }
        }
        MultimeterText.text = value.ToString("N2");
    }
}
