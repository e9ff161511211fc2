/*
 * Weighs the empty crucible on the balance and checks the weight the user types, moving
 * GameSteps.GameManag from 0 to 2. At stage 0, touching the balance snaps the crucible onto
 * BalancePosRef and starts the counting coroutine, then moves to stage 1. At stage 1,
 * RecordEmptyCrusableWeight moves on to stage 2 only when the input matches the shown value.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;
public class Crusable_PreparationOfAnIonicCompound : MonoBehaviour
{
    public GameSteps GameSteps;
    [Header("Balance")]
    public Transform BalancePosRef;

    [Header("Balance Wieight")]
    public TMP_Text WeightText;
    private float Weight;
    public float TextCounterSpeed = 1f;
    public float CrusableWeightValue = 170.7f;

    [Header("UiTable")]
    public TMP_InputField EmptyCrusableWeightInputField;
    public GameObject ErrorMessage;

    private bool Break;
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Balance") && GameSteps.GameManag == 0)
        {
            GetComponent<MouseTarget2D>().enabled = false;
            transform.position = BalancePosRef.position;
            transform.rotation = BalancePosRef.rotation;
            transform.localScale = BalancePosRef.localScale;
            StartCoroutine(IncreaseWeightForEmptyCrusable());
            GameSteps.GameManag++;
        }
    }

    public IEnumerator IncreaseWeightForEmptyCrusable()
    {
        while (true)
        {
            // Weight starts at 0, so with TextCounterSpeed 1 the reading climbs 0.1 every 0.1 s.
            // That is about 1707 steps, some 171 s, to reach 170.7, after which it snaps to the
            // exact value.
            if (Weight < CrusableWeightValue)
            {
                // One step covers the 0.1 s wait below, not one frame.
                Weight += 0.1f * TextCounterSpeed;
            }
            else
            {
                Weight = CrusableWeightValue;
                Break = true;
            }

            // Update UI with the rounded value to prevent flickering
            WeightText.text = Weight.ToString("N3");

            if (Break)
                break;

            yield return new WaitForSeconds(0.1f);
        }
    }

    public void RecordEmptyCrusableWeight()
    {
        // The stage becomes 1 as soon as the crucible lands, so input is compared with whatever
        // value the counter has reached at that moment.
        if (GameSteps.GameManag == 1)
        {
            string InpText = EmptyCrusableWeightInputField.text;
            // Accepts the shown weight typed with one, two or three decimals, such as 170.7,
            // 170.70 or 170.700, formatted for the current culture.
            if (InpText == Weight.ToString("N1") || InpText == Weight.ToString("N2") || InpText == Weight.ToString("N3"))
            {
                ErrorMessage.SetActive(false);
                EmptyCrusableWeightInputField.interactable = false;
                GameSteps.GameManag++;
            }
            else
            {
                ErrorMessage.SetActive(true);
            }
        }
    }

}
