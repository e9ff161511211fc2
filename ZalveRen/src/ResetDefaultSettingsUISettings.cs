/*
 * Restores the graphics settings widgets from JSON files under the ProjectSerialization folder,
 * from either the default file or the last saved file. DeserializeSettingsFile parses a
 * SettingsData and passes each field to its widget, turning the stored mode and quality strings
 * back into enums. The static SettingsChanged flag decides what closing the panel does. With
 * unsaved changes it locks the buttons and scales in a save-reminder panel. Otherwise it reloads
 * the saved file and toggles the graphics panel on whichever language UI manager is active.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using DG.Tweening;

public class ResetDefaultSettingsUISettings : MonoBehaviour
{

    [Header("Settings")]
    public ResolutionUISettings ResolutionSettings;
    public FullScreenModesUISettings FullScreenModeSettings;
    public VSyncUISettings VSyncSettings;
    public GraphicsQualityUISettings GraphicsQualitySetting;
    public AntiAliasingUISettings AntiAliasingSettings;
    public TextureResolutionUISettings TextureResolutionSettings;
    public RectTransform MakeSureToSaveSettingsPanel;
    public List<CanvasGroup> ButtonsCanvasGroups; //array of buttons
    /// <summary>
    /// Widget handlers such as ResolutionUISettings.OnValueChanged set this flag. Saving, and
    /// reloading the saved file, clear it.
    /// </summary>
    public static bool SettingsChanged;

    public MainUIManagerAnimator MainUIManagerAnimatorArabic;
    public MainUIManagerEnglish MainUIManagerAnimatorEnglish;

    public void OnResetSettings()
    {
        string filePath = Path.Combine(BuildSerializationPathes.CurrentSerializationPath, "ProjectSerialization/DefaultProjectSettingsData.json");
        
        DeserializeSettingsFile(filePath);
    }
    public void OnCloseSettingsPanel()
    {

        if (SettingsChanged)
        {
            // The flag is cleared before the reminder is shown, so a second close takes the reload
            // branch and shuts the panel.
            SettingsChanged = false;
            foreach (CanvasGroup CanvasGroup in ButtonsCanvasGroups)
            {
                // The buttons stay non-interactable until ReActivateCanvasGroups is called.
                CanvasGroup.interactable = false;
            }
            MakeSureToSaveSettingsPanel.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutExpo);

        }
        else
        {

            DeserializeLastSavedSettings();
            if (MainUIManagerAnimatorArabic.gameObject.activeSelf)
            {
                MainUIManagerAnimatorArabic.ToggleGraphicsSettingsPanel();
            }
            if (MainUIManagerAnimatorEnglish.gameObject.activeSelf)
            {
                MainUIManagerAnimatorEnglish.ToggleGraphicsSettingsPanel();
            }

        }
    }

    public void ReActivateCanvasGroups()
    {
        foreach (CanvasGroup CanvasGroup in ButtonsCanvasGroups)
        {
            CanvasGroup.interactable = true;
        }
    }

    public void DeserializeLastSavedSettings()
    {

        string filePath = Path.Combine(BuildSerializationPathes.CurrentSerializationPath, "ProjectSerialization/ProjectSettingsData.json");

        DeserializeSettingsFile(filePath);
        // Setting a dropdown's value fires its onValueChanged handlers, and those raise
        // SettingsChanged again. This line clears the flag after loading so that reloaded values
        // do not count as unsaved changes.
        ResetDefaultSettingsUISettings.SettingsChanged = false;
    }

    /// <summary>
    /// Loads the same saved file as DeserializeLastSavedSettings but leaves SettingsChanged as the
    /// widgets set it while loading.
    /// </summary>
    public void DesrializeLast()
    {
        string filePath = Path.Combine(BuildSerializationPathes.CurrentSerializationPath, "ProjectSerialization/ProjectSettingsData.json");

        DeserializeSettingsFile(filePath);
    }

    public void DeserializeSettingsFile(string filePath)
    {
        // If the file is missing, only a warning is logged and every widget keeps its current
        // value.
        if (File.Exists(filePath))
        {

            string json = File.ReadAllText(filePath);
            SettingsData settingsData_ = JsonUtility.FromJson<SettingsData>(json);

            ResolutionSettings.SetValue(settingsData_.Resolution);
            FullScreenModeSettings.SetValue(FromStringToFullScreenMode(settingsData_.FullScreenMode));
            VSyncSettings.SetValue(settingsData_.VSync);
            GraphicsQualitySetting.SetValue(FromStringToVisualsQuality(settingsData_.VisualsQuality));
            AntiAliasingSettings.Setvalue(settingsData_.AntiAliasingMSAA);
            TextureResolutionSettings.Setvalue(settingsData_.TextureResolution);
        }
        else
        {

            Debug.LogWarning("JSON file not found at path: " + filePath);
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive against the enum names that SaveSettingsUISettings
    /// writes with ToString. Any other string, including null, falls back to FullScreen.
    /// </summary>
    private FullScreenModesUISettings.FullScreenMode FromStringToFullScreenMode(string mode)
    {
        if (mode == "FullScreen")
        {

            return FullScreenModesUISettings.FullScreenMode.FullScreen;
        }
        else if (mode == "Maximized")
        {
            return FullScreenModesUISettings.FullScreenMode.Maximized;
        }
        else if (mode == "Windowed")
        {

            return FullScreenModesUISettings.FullScreenMode.Windowed;
        }
        return FullScreenModesUISettings.FullScreenMode.FullScreen;
    }

    /// <summary>
    /// "Meduim" has to match the enum member name as written, since that is the text ToString
    /// produces when saving. An unrecognised string yields High.
    /// </summary>
    private VisualsQuality FromStringToVisualsQuality(string quality)
    {
        if (quality == "Low")
        {
            return VisualsQuality.Low;
        }
        else if (quality == "Meduim")
        {
            return VisualsQuality.Meduim;
        }
        else if (quality == "High")
        {
            return VisualsQuality.High;
        }

        return VisualsQuality.High;
    }
}
