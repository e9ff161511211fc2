/*
 * Fills a resolution dropdown with the screen resolutions that share the current refresh rate, and
 * applies whichever entry the user picks. The option list and filteredresolutions are built from
 * the same list in the same order, so a dropdown index selects the matching Resolution. The
 * current screen size is tagged "(Recommended)". SetValue maps a stored "WxH" string back to an
 * index by stripping that tag before comparing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResolutionUISettings : MonoBehaviour
{
    public TMP_Dropdown dropdown;

    private Resolution[] resolutions;

    private double CurrentRefreshRate;
    private int CurrentResolutionIndex;
    private int RecommendedResolutionIndex;

    private Resolution RecommendedScreenResolution;

    int SetValueCounter;
    void Awake()
    {
        // Store all available resolutions in the array
        resolutions = Screen.resolutions;

        // Resolutions are compared with exact double equality against this rate. For example, if
        // 1920x1080 is offered at 60 and 144 Hz while running at 60 Hz, only the 60 Hz entry is
        // kept, so no label appears twice.
        CurrentRefreshRate = Screen.currentResolution.refreshRateRatio.value;

        RecommendedScreenResolution = Screen.currentResolution;


        foreach (var resolution in resolutions)
        {

            if (resolution.refreshRateRatio.value == CurrentRefreshRate)
            {
                filteredresolutions.Add(resolution);
            }
        }

        // Add options to dropdown based on filteredresolutions
        List<string> options = new List<string>();
        int iterator = 0;
        foreach (var resolution in filteredresolutions)
        {
            string currentresolution = resolution.width.ToString() + "x" + resolution.height.ToString();

            if (Screen.currentResolution.width == resolution.width && Screen.currentResolution.height == resolution.height)
            {
                currentresolution = currentresolution + " (Recommended)";
                // If no entry matches the current size, both indices stay 0 and the first option
                // is selected.
                CurrentResolutionIndex = iterator;
                RecommendedResolutionIndex = iterator;
            }

            options.Add(currentresolution);

            iterator = iterator + 1;
        }


        dropdown.ClearOptions();
        dropdown.AddOptions(options);
        // This runs before AddListener at 354, so selecting the initial option neither calls
        // OnValueChanged nor raises SettingsChanged.
        dropdown.value = CurrentResolutionIndex;
        dropdown.RefreshShownValue();

        dropdown.onValueChanged.AddListener(OnValueChanged);
    }

    public void OnValueChanged(int index)
    {
        Resolution selectedResolution = filteredresolutions[index];

        Screen.SetResolution(selectedResolution.width, selectedResolution.height, Screen.fullScreen);
        Debug.Log(string.Format("Resolution Changed To {0} x {1}", selectedResolution.width, selectedResolution.height));


        CurrentResolutionIndex = index;
        ResetDefaultSettingsUISettings.SettingsChanged = true;
        SetValueCounter++;
    }

    /// <summary>
    /// An unknown string leaves the dropdown unchanged. A match sets the dropdown's value, which
    /// fires OnValueChanged and so applies the resolution.
    /// </summary>
    public void SetValue(string res_value)
    {
        int index = FromResolutionValueStringToIndex(res_value);
        if (index >= 0)
        {
            dropdown.value = index;
        }

    }
    public void SetScreenResolution(int Width, int Height)
    {
        Screen.SetResolution(Width, Height, Screen.fullScreen);
    }

    public int FromResolutionValueStringToIndex(string Value)
    {
        int iterator = 0;
        foreach (TMP_Dropdown.OptionData option in dropdown.options)
        {
            // Strips the tag so that a stored "1920x1080" matches the option "1920x1080
            // (Recommended)".
            string removedReccomendedText = Regex.Replace(option.text, @"\s*\(Recommended\)", "");;


            if (removedReccomendedText == Value)
            {
                return iterator;
            }
            iterator = iterator + 1;
        }

        return -1;
    }

    public Resolution GetRecommendedScreenResolution()
    {
        return RecommendedScreenResolution;
    }

    public Resolution GetCurrentScreenResolution()
    {
        // CurrentResolutionIndex changes only in OnValueChanged and Awake.
        return filteredresolutions[CurrentResolutionIndex];
    }
    public string GetCurrentScreenResolutionAsString()
    {

        // The text returned can include the "(Recommended)" suffix.
        return dropdown.options[dropdown.value].text;
    }

    public void SetRecommendedScreenResolution()
    {
        dropdown.value = RecommendedResolutionIndex;
    }

    /// <summary>
    /// Field initialisers run before Awake, so this list exists when Awake fills it.
    /// </summary>
    List<Resolution> filteredresolutions = new List<Resolution>();
}
