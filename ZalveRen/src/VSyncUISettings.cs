/*
 * Links one UI toggle to vertical sync and a second toggle to an FPS canvas. OnValueChanged and
 * SetValue both apply the state through ManageCurrentVsyncState. Only OnValueChanged flags
 * ResetDefaultSettingsUISettings.SettingsChanged and counts the change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class VSyncUISettings : MonoBehaviour
{
    public Toggle toggle;

    public bool IsOn;

    [Header("Frame Per Seconds Toggle")]
    public Toggle FpsToggle;

    public GameObject FpsCanvas;
    

    private int SetValueCounter;

    void Start()
    {
        // Set the initial toggle state
        ManageCurrentVsyncState(toggle.isOn);


        // The lambda ignores the event argument and reads FpsToggle.isOn, which already holds the
        // new state.
        FpsToggle.onValueChanged.AddListener(a => FpsToggleValueChanged(FpsToggle.isOn));

    }

    public void OnValueChanged()
    {
        // Set the vSyncCount property based on the toggle state
        ManageCurrentVsyncState(toggle.isOn);

        ResetDefaultSettingsUISettings.SettingsChanged = true;

        SetValueCounter++;
    }

    public void SetValue(bool enabled)
    {
        ManageCurrentVsyncState(enabled);
        toggle.isOn = enabled;
    }

    public void ManageCurrentVsyncState(bool Enabled)
    {
        // 1 waits for every vertical blank, and 0 turns vsync off.
        QualitySettings.vSyncCount = Enabled ? 1 : 0;

        // IsOn is read from the toggle, not from Enabled, so in SetValue it keeps the toggle's
        // earlier state unless this runs again after the toggle changes.
        IsOn = toggle.isOn;
    }

    void FpsToggleValueChanged(bool enabled)
    {
        FpsCanvas.SetActive(enabled);
    }

}
