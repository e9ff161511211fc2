/*
 * At Start, upper-cases the first character of textField's text using the current culture, and
 * leaves null or empty text alone.
 */
using System;
using TMPro;
using UnityEngine;

public class FirstLetterUpper : MonoBehaviour
{
    public TMP_Text textField;

    private void Start()
    {
        string currentText = textField.text;

        if (!string.IsNullOrEmpty(currentText))
        {
            currentText = char.ToUpper(currentText[0]) + currentText.Substring(1);
            textField.text = currentText;
        }

    }
}
