/*
 * Counts a Text label from its current value to a new one in whole-number steps. It also resets
 * the display and advances the shared step counter at steps 1 and 4, reading
 * SpoonAnimation.clickManager1. ResetValue starts 30-second timers that enable glow components if
 * the counter still sits at the following step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions.Must;

public class NumberCountAnimation : MonoBehaviour
{
    public GameSteps GS;
    public Text UIText;

    private float _value;
    public float Value
    {
        get { return _value; }
        set
        {
            // UpdateText must run before _value changes. StartCoroutine runs CountText up to its
            // first yield at once, and that is where it reads _value as the start point; reversed,
            // start and target would be equal.
            UpdateText(value);

            _value = value;
        }
    }

    public int CountFPS = 30;
    public float Duration = 1f;
    public string NumberFormat = "N1";

    private Coroutine CountingCoroutine;
    public GameObject gob;
    public GameObject yesUI;
    public Vector3 newpos;
    public GameObject gob2;
    public MouseTarget2D MT;
    public SpoonAnimation CM;
    public int i;
    public GlowVfx glowscript;
    public GlowVfx glowscript1;
    public GlowVfx glowscript2;
    public GlowVfx glowscript3;
    // Start is called before the first frame update
    void Start()
    {

        UIText = GetComponent<Text>();
    }

    void UpdateText(float newValue)
    {
        // Stopping the running count means a new target starts from the previous target in _value,
        // not from the number on screen.
        if (CountingCoroutine != null)
        {
            StopCoroutine(CountingCoroutine);
        }

        CountingCoroutine = StartCoroutine(CountText(newValue));
    }


    IEnumerator CountText(float newValue)
    {
        WaitForSeconds Wait = new WaitForSeconds(1f / CountFPS);
        float previousValue = _value;
        int stepAmount;

        // Rounding away from zero keeps the step whole and nonzero. With CountFPS 30 and Duration
        // 1, counting 0 to 500 gives ceil(16.67) = 17 per tick, and the 30th tick reaches 510,
        // which is clamped to 500 and shown as 500.0.
        if (newValue - previousValue < 0)
        {
            stepAmount = Mathf.FloorToInt((newValue - previousValue) / (CountFPS * Duration)); // Gets an int value for adding per frame.
        }

        else
        {
            stepAmount = Mathf.CeilToInt((newValue - previousValue) / (CountFPS * Duration)); // Gets an int value for adding per frame.
        }

        if (previousValue < newValue)
        {
            while (previousValue < newValue)
            {
                previousValue += stepAmount;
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
        Value = 500;
    }
    public void ResetValue()

    {
        if (GS.GameManag == 1)
        {
            StartCoroutine(Wait1());
            if (CM.clickManager1 == 0)
            {
                gob.SetActive(false);
                UIText.text = "0.000";

            }
            else { UIText.text = "0.000"; }
            GS.GameManag += 1;


        }

        if (GS.GameManag == 4)
        {

            StartCoroutine(Wait());
            // The reset and the advance to 5 need clickManager1 to be exactly 1, meaning
            // SpoonAnimation.Act1 has run once; otherwise only the timer starts.
            if (CM.clickManager1 == 1)
            {

                gob.SetActive(false);
                UIText.text = "0.000";
                gob2.transform.position = newpos;
                MT.enabled = true;
                GS.GameManag += 1;
                yesUI.SetActive(true);

            }
        }
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(30);
        if (GS.GameManag == 5)
        {
            glowscript.enabled = true;
            glowscript1.enabled = true;

        }
    }
    IEnumerator Wait1()
    {
        yield return new WaitForSeconds(30);
        if (GS.GameManag == 2)
        {
            glowscript2.enabled = true;
            glowscript3.enabled = true;

        }
    }
}
