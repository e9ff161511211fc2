/*
 * Animates a TextMeshPro number from its last target to a new one. Setting Value starts a
 * coroutine that adds a whole-number step every 1/CountFPS seconds until the target is reached, so
 * a count lasts about Duration seconds. SetValue uses mainvalue as the target, and ResetValue only
 * rewrites the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using TMPro;

public class NumberCountDNP : MonoBehaviour
{
    public TextMeshProUGUI UIText; // this is now the TMP Text component

    public int CountFPS = 30;
    public float Duration = 1f;
    public string NumberFormat = "N1";

    private float _value;
    public float mainvalue;

    /// <summary>
    /// The value to count to with a string formatting attached.
    /// </summary>
    public float Value
    {
        get { return _value; }
        set
        {
            // UpdateText runs before _value is overwritten, so the coroutine's first part reads
            // the old value as its start. A new Value stops a running count and starts from the
            // previous target, not from the number on screen.
            UpdateText(value);
            _value = value;
        }
    }

    private Coroutine CountingCoroutine;

    private void Start()
    {
        // Replaces any text component assigned in the Inspector with the one on this object.
        UIText = GetComponent<TextMeshProUGUI>();
    }

    private void UpdateText(float newValue)
    {
        if (CountingCoroutine != null)
        {
            StopCoroutine(CountingCoroutine);
        }

        CountingCoroutine = StartCoroutine(CountText(newValue));
    }

    private IEnumerator CountText(float newValue)
    {
        WaitForSeconds Wait = new WaitForSeconds(1f / CountFPS);
        float previousValue = _value;
        int stepAmount;

        if (newValue - previousValue < 0)
        {
            // The step is the difference divided by CountFPS * Duration, rounded away from zero to
            // a whole number. With 30 and 1, counting from 0 to 12.5 gives a step of 1, showing 1,
            // 2 … 12, then 12.5; 0 to 60 gives a step of 2 over 30 frames. Equal values give a
            // step of 0, and neither loop runs.
            stepAmount = Mathf.FloorToInt((newValue - previousValue) / (CountFPS * Duration));
        }
        else
        {
            stepAmount = Mathf.CeilToInt((newValue - previousValue) / (CountFPS * Duration));
        }

        if (previousValue < newValue)
        {
            // We are counting up
            while (previousValue < newValue)
            {
                previousValue += stepAmount;
                // The last step is cut back to the target so the text ends exactly on it.
                if (previousValue > newValue)
                {
                    previousValue = newValue;
                }

                 UIText.text = previousValue.ToString(NumberFormat);

                yield return Wait;
            }
        }
        else
        {
            while (previousValue > newValue)
            {
                // We are counting down
                previousValue += stepAmount;
                if (previousValue < newValue)
                {
                    previousValue = newValue;
                }

                UIText.text = previousValue.ToString(NumberFormat);

                yield return Wait;
            }

        }


    }

    public void SetValue()
    {
        Value = mainvalue;
    }

    public void ResetValue()
    {
        // _value is left as it was, so the next count still starts from the last target.
        UIText.text = "0.000";
    }
}
