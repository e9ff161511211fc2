using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class AntiAliasingUISettings : MonoBehaviour
{
    public TMP_Dropdown dropdown;
    int SetValueCounter;
    [System.NonSerialized]
    public int CurrentMSAACount = 8;
    void Start()
    {
        dropdown.onValueChanged.AddListener(OnValueChanged);

        // GraphicsQualityUISettings may have set the dropdown before this listener was added.
        CurrentMSAACount = FromIndexToSamplesCount(dropdown.value);
    }

    public void OnValueChanged(int index)
    {
        ManageSamplesCount(FromIndexToSamplesCount(index));
        ResetDefaultSettingsUISettings.SettingsChanged = true;
        SetValueCounter++;
    }

    public void Setvalue(int samples)
    {
        ManageSamplesCount(samples);
        // Once Start has added the listener, this fires OnValueChanged when the index changes, which
        // marks SettingsChanged.
        dropdown.value = FromSamplesCountToIndex(samples);
    }

    public void ManageSamplesCount(int samples)
    {
        CurrentMSAACount = samples;
        // The samples are set on the pipeline asset the current quality renders with.
        UniversalRenderPipelineAsset pipeline = QualitySettings.renderPipeline as UniversalRenderPipelineAsset;
        if (pipeline != null)
        {
            pipeline.msaaSampleCount = samples;
        }
    }

    /// <summary>
    /// The dropdown follows the VisualsQuality order: 0 is 8x, 1 is 4x, 2 is 2x.
    /// </summary>
    public int FromIndexToSamplesCount(int index)
    {
        switch (index)
        {
            case 0: return 8;
            case 1: return 4;
            case 2: return 2;
            default: return 8;
        }
    }

    public int FromSamplesCountToIndex(int samples)
    {
        switch (samples)
        {
            case 8: return 0;
            case 4: return 1;
            case 2: return 2;
            default: return 0;
        }
    }
}
