/*
 * Each click on the knob, while the resistance-box camera is active, turns it by RotationIncrement
 * around y and counts the click. ResistanceValue becomes the count modulo 10, multiplied by ten
 * for an x10 knob.
 */
using UnityEngine;

public class Resistancex1Rotator_LawWeston : MonoBehaviour
{
    [Header("ResistanceBox Camera")]
    public GameObject ResistanceBoxCamera;
    public float RotationIncrement;
    public float ResistanceValue;
    public bool IsX10;
    float ResistanceValueTemp;

    private void OnMouseDown()
    {
        if (!ResistanceBoxCamera.active)
        {
            return;
        }
        transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + RotationIncrement, transform.eulerAngles.z);
        ResistanceValueTemp++;
        // For example, twelve clicks give 12 % 10 = 2, which is 20 on the x10 knob; every tenth
        // click wraps back to 0.
        if(IsX10)
            ResistanceValue = (int)ResistanceValueTemp % 10 * 10f;
        else
            ResistanceValue = (int)ResistanceValueTemp % 10;
    }
}
