/*
 * Writes graphics settings as indented JSON into the ProjectSerialization folder, the files
 * ResetDefaultSettingsUISettings reads back. SerializeSettings copies each widget's current value
 * into a shared SettingsData, writes ProjectSettingsData.json and clears the unsaved-changes flag.
 * SerializeDefaultSettings writes DefaultProjectSettingsData.json from fixed values plus the
 * dropdown's current resolution.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class SaveSettingsUISettings : MonoBehaviour
{
    [Header("Settings")]
    public ResolutionUISettings ResolutionSettings;
    public FullScreenModesUISettings FullScreenModeSettings;
    public VSyncUISettings VSyncSettings;
    public GraphicsQualityUISettings GraphicsQualitySettings;
    public AntiAliasingUISettings AntiAliasingSettings;
    public TextureResolutionUISettings TextureResolutionSettings;
    public void SerializeSettings()
    {
        Resolution resolution = ResolutionSettings.GetCurrentScreenResolution();

        // Builds the same "WxH" form that ResolutionUISettings.SetValue matches against its option
        // labels.
        settingsData.Resolution = resolution.width.ToString() + "x" + resolution.height.ToString();
        // Enum ToString gives the member name, such as "Windowed", which is the text the loader's
        // string-to-enum converters expect.
        settingsData.FullScreenMode = FullScreenModeSettings.CurrentFullScreenMode.ToString();
        settingsData.VSync = VSyncSettings.IsOn;
        settingsData.VisualsQuality = GraphicsQualitySettings.CurrentVisualsQuality.ToString();
        settingsData.AntiAliasingMSAA = AntiAliasingSettings.CurrentMSAACount;
        settingsData.TextureResolution = TextureResolutionSettings.CurrentTextureResolutionQuality;

        // Convert the SettingsData object to JSON format
        string json = JsonUtility.ToJson(settingsData, true);

        // Save the JSON string to a file
        string filePath = Path.Combine(BuildSerializationPathes.CurrentSerializationPath, "ProjectSerialization/ProjectSettingsData.json");
        Debug.Log("filePath is " + filePath);
        // WriteAllText replaces any existing file and throws if the ProjectSerialization folder
        // does not exist.
        File.WriteAllText(filePath, json);


        ResetDefaultSettingsUISettings.SettingsChanged = false;
    }
    public void SerializeDefaultSettings()
    {
        

        Resolution recommendedResolution = ResolutionSettings.GetCurrentScreenResolution();
        settingsData.Resolution = recommendedResolution.width.ToString() + "x" + recommendedResolution.height.ToString();
        settingsData.FullScreenMode = FullScreenModesUISettings.FullScreenMode.FullScreen.ToString();
        settingsData.VSync = true;
        settingsData.VisualsQuality = VisualsQuality.High.ToString();
        // Sets 8 MSAA samples and a mipmap limit of 0, which means textures at full resolution.
        settingsData.AntiAliasingMSAA = 8;
        settingsData.TextureResolution = 0;

        // Convert the SettingsData object to JSON format
        string json = JsonUtility.ToJson(settingsData, true);

        // Save the JSON string to a file
        string filePath = Path.Combine(BuildSerializationPathes.CurrentSerializationPath, "ProjectSerialization/DefaultProjectSettingsData.json");
        Debug.Log("filePath is " + filePath);
        File.WriteAllText(filePath, json);


    }
    /// <summary>
    /// Both methods reuse this one instance, and each overwrites all six fields before writing.
    /// </summary>
    SettingsData settingsData = new SettingsData();
}
