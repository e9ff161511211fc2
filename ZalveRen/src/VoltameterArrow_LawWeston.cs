using TMPro;
using UnityEngine;

public class VoltameterArrow_LawWeston : MonoBehaviour
{
    [Range(-60, 60)]
    public float Value;
    public ExpManager_LawWeston ExpManager;
    public PinScript_LawWeston PinScript;
    public float ValueRatio;

    [Header("UI")]
    public TMP_Text VoltageText;

    // Update is called once per frame
    void Update()
    {
        if (ExperimentStepManager.Instance.CurrentStep < 2)
        {
            return;
        }
        // The rotation uses last frame's Value, so the needle lags the text by one frame.
        transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, Value);

        // The pin distance is mapped so that L2 sits at mid scale, for example with L2 = 40 a
        // distance of 20 gives 0.25, -30 degrees and shows 15.0.
        ValueRatio = ConvertToAsymmetricRatio(PinScript.Distance, ExpManager.L2, 0, 100);
        Value = Mathf.Lerp(-60, 60, ValueRatio);

        // The readout is half the needle angle, always shown as non-negative.
        VoltageText.text = Mathf.Abs(Value * 0.5f).ToString("N1");
    }

    float ConvertToAsymmetricRatio(float length, float center, float minValue, float maxValue)
    {
        // Clamp the length to be within the minValue and maxValue range
        length = Mathf.Clamp(length, minValue, maxValue);

        // Calculate the ratio for the range from minValue to center
        float ratioMinToCenter = Mathf.InverseLerp(minValue, center, length);

        // Calculate the ratio for the range from center to maxValue
        float ratioCenterToMax = Mathf.InverseLerp(center, maxValue, length);

        // If the length is smaller than the center, scale it between 0 and 0.5
        // If the length is greater than the center, scale it between 0.5 and 1
        float asymmetricRatio;

        // A length equal to center takes this branch's else and gives exactly 0.5.
        if (length < center)
        {
            asymmetricRatio = Mathf.Lerp(0f, 0.5f, ratioMinToCenter);
        }
        else
        {
            asymmetricRatio = Mathf.Lerp(0.5f, 1f, ratioCenterToMax);
        }

        return asymmetricRatio;
    }
}
