/*
 * One second after Start, uppercases the first character of the TMP_Text on the same GameObject
 * and leaves the rest unchanged; empty text is skipped.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Networking;
using System.Collections;
using static ExperimentLanguageManager;
using static UnityEngine.UI.Image;
using Obi;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;


public class UIReachSizeLimits : MonoBehaviour
{   
    private TMP_Text textComponent;

    void Start()
    {
        // Requires a TMP_Text on the same GameObject, otherwise the coroutine throws when it reads
        // text.
        textComponent = GetComponent<TMP_Text>();

        // Start the coroutine
        StartCoroutine(CapitalizeFirstLetter());
    }

    System.Collections.IEnumerator CapitalizeFirstLetter()
    {
        // Wait for one second
        yield return new WaitForSeconds(1f);

        // Capitalize the first letter
        if (textComponent.text.Length > 0)
        {
            // Runs once, so text assigned after this point is not capitalised.
            char[] textArray = textComponent.text.ToCharArray();
            textArray[0] = char.ToUpper(textArray[0]);
            textComponent.text = new string(textArray);
        }
    }
}
