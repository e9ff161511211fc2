/*
 * Sets the global texture mipmap limit from a dropdown, using the option index directly as the
 * limit: 0 is full resolution and each step halves it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextureResolutionUISettings : MonoBehaviour
{
    public TMP_Dropdown dropdown;
    int SetValueCounter;
    [System.NonSerialized]
    public int CurrentTextureResolutionQuality;
    void Start()
    {

        dropdown.onValueChanged.AddListener(OnValueChanged);
    }

    public void OnValueChanged(int index)
    {

        QualitySettings.globalTextureMipmapLimit = index;
        CurrentTextureResolutionQuality = QualitySettings.globalTextureMipmapLimit;
        // Only user changes come through here once Start has added the listener, and they mark the
        // settings as unsaved.
        ResetDefaultSettingsUISettings.SettingsChanged = true;
        SetValueCounter++;
    }

    public void Setvalue(int mipmaps)
    {
        QualitySettings.globalTextureMipmapLimit = mipmaps;
        CurrentTextureResolutionQuality = QualitySettings.globalTextureMipmapLimit;
        // If the new index differs, setting the dropdown value fires OnValueChanged, which applies
        // the same limit again and raises SettingsChanged.
        dropdown.value = mipmaps;
    }
}
