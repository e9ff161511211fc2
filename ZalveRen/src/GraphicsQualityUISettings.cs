/*
 * Applies a graphics-quality choice by swapping the active Universal Render Pipeline asset,
 * setting its MSAA sample count and the global texture mip limit, and moving two companion
 * dropdowns to the same index. Start subscribes to the main dropdown, applies the serialized
 * CurrentVisualsQuality, then shows it. User changes go through OnValueChanged, which also raises
 * the shared ResetDefaultSettingsUISettings.SettingsChanged flag, while SetValue applies a quality
 * from code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using TMPro;

public class GraphicsQualityUISettings : MonoBehaviour
{
    /// <summary>
    /// One asset per quality level, indexed by the enum's integer value; OnDestroy assumes at least
    /// three entries.
    /// </summary>
    public List<UniversalRenderPipelineAsset> RPA =
        new List<UniversalRenderPipelineAsset>();      
    public TMP_Dropdown dropdown;
    public TMP_Dropdown AntiAliasingDropdown;
    public TMP_Dropdown TextureResolutionDropdown;

    public VisualsQuality CurrentVisualsQuality;

    int SetValueCounter = 0;

    private void Start()
    {
        dropdown.onValueChanged.AddListener(delegate {
            OnValueChanged(dropdown.value);
        });

        // Set quality to current settings
        ManageVisualQualtiy(this.CurrentVisualsQuality); 

        // Set dropdown to current settings
        dropdown.value = (int)this.CurrentVisualsQuality;
    } 

    public void OnValueChanged(int index)
    {
        ManageVisualQualtiy((VisualsQuality)index);
        ResetDefaultSettingsUISettings.SettingsChanged = true;
        SetValueCounter++;
    }

    // Set quality value manually.
    public void SetValue(VisualsQuality quality)
    {
        ManageVisualQualtiy(quality);
        // Assigning the dropdown value can raise onValueChanged when it differs, which runs
        // OnValueChanged, applying the quality a second time and setting the changed flag.
        dropdown.value = (int)quality;
    }


    public void ManageVisualQualtiy(VisualsQuality quality)
    {
        this.CurrentVisualsQuality = quality;

        int index = (int)quality;
        Debug.Log($"QualityIndex = {index}");

        // The enum value selects the asset directly, so a quality whose integer is outside RPA's
        // range throws.
        QualitySettings.renderPipeline = RPA[index];
        RPA[index].msaaSampleCount = FromQualityToSamplesCount(quality);
        AntiAliasingDropdown.value = index;

        TextureResolutionDropdown.value = index;
        // Each step of the mip limit halves texture width and height, so Meduim's 1 loads textures
        // at half size and Low's 2 at quarter size.
        QualitySettings.globalTextureMipmapLimit = FromQualityToTexRes(quality);
    }

    /// <summary>
    /// Cast from VisualsQuality, to number of samples.
    /// </summary>
    /// <param name="quality"></param>
    /// <returns>Returns samples count, wich is used in QualitySettings.</returns>
    public int FromQualityToSamplesCount(VisualsQuality quality)
    {
        switch (quality)
        {
            case VisualsQuality.Low: return 2;
            case VisualsQuality.Meduim: return 4;
            case VisualsQuality.High: return 8;
            default: return 8;
        }
    }

    /// <summary>
    /// Cast from VisualsQuality, to number of samples.
    /// </summary>
    /// <param name="quality"></param>
    /// <returns>Returns samples count, wich is used in QualitySettings.</returns>
    public int FromQualityToSamplesCount(int quality)
    {
        // Low = 2,
        // Meduim = 4,
        // High = 8,
        switch (quality)
        {
            case 0: return 8;
            case 1: return 4;
            case 2: return 2;
            default: return 8;
        }
    }

    public int FromQualityToTexRes(VisualsQuality quality)
    {
        switch (quality)
        {
            case VisualsQuality.Low: return 2;
            case VisualsQuality.Meduim: return 1;
            case VisualsQuality.High: return 0;
            default: return 0;
        }
    }

    private void OnDestroy()
    {
        // Writes fixed sample counts back into the first three assets, which ManageVisualQualtiy
        // edited in place.
        RPA[0].msaaSampleCount = 8;
        RPA[1].msaaSampleCount = 4;
        RPA[2].msaaSampleCount = 2;
    }
}
