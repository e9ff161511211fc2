/*
 * Turns the power-supply switch on once while its camera is active. It mirrors the start-up x
 * angle, advances the experiment step, enables the dial's collider and disables its own, so the
 * switch cannot be pressed again.
 */
using UnityEngine;

public class PowerSupplySwitchButton_LawWeston : MonoBehaviour
{
    [Header("PowerSupply Camera")]
    public GameObject PowerSupplyCamera;
    public BoxCollider RadioButtonCollider;

    float OnAngle;
    float OffAngle;
    bool On;
    // Start is called before the first frame update
    void Start()
    {
        OffAngle = transform.eulerAngles.x;
        // For example, a start-up x angle of 20 gives an on angle of -20.
        OnAngle = -transform.eulerAngles.x;
    }


    private void OnMouseDown()
    {
        if (!PowerSupplyCamera.active)
        {
            return;
        }
        transform.eulerAngles = new Vector3(OnAngle, 0, 0);
        On = true;
        ExperimentStepManager.Instance.CurrentStep++;
        RadioButtonCollider.enabled = true;
        GetComponent<BoxCollider>().enabled = false;
    }
}
