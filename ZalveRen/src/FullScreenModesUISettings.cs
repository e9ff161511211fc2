/*
 * Keeps a settings dropdown and the window's full screen mode in step. Awake reads the current
 * screen mode, maps it to a dropdown entry and shows it before it starts listening for changes. A
 * choice made in the dropdown goes through OnValueChanged, which applies the mode and marks the
 * settings as changed. SetValue applies a mode from code and then moves the dropdown to it.
 */
using TMPro;
using UnityEngine;

public class FullScreenModesUISettings : MonoBehaviour
{
    /// <summary>
    /// The dropdown's entries, in this order.
    /// </summary>
    public enum FullScreenMode
    {
        FullScreen,
        Maximized,
        Windowed
    }

    public TMP_Dropdown dropdown;

    public FullScreenMode CurrentFullScreenMode;

    int SetValueCounter;

    void Awake()
    {
        CurrentFullScreenMode = FromScreenModeToFullScreenMode(Screen.fullScreenMode);
        // The enum's order is the dropdown's order, so the cast gives the entry's index; for
        // example, Windowed gives 2.
        dropdown.value = (int)CurrentFullScreenMode;
        dropdown.RefreshShownValue();

        // The listener is added after the initial value is set, so that first selection does not set
        // SettingsChanged.
        dropdown.onValueChanged.AddListener(OnValueChanged);
    }

    public void OnValueChanged(int index)
    {
        ManageFullScreenMode((FullScreenMode)index);
        ResetDefaultSettingsUISettings.SettingsChanged = true;
        SetValueCounter++;
    }

    // Set full screen mode manually.
    public void SetValue(FullScreenMode mode)
    {
        ManageFullScreenMode(mode);
        dropdown.value = (int)mode;
    }

    public void ManageFullScreenMode(FullScreenMode mode)
    {
        CurrentFullScreenMode = mode;
        // Keeps the current size; only the mode changes.
        Screen.fullScreenMode = FromFullScreenModeToScreenMode(mode);
        Debug.Log("Full Screen Mode Changed To " + mode);
    }

    public UnityEngine.FullScreenMode FromFullScreenModeToScreenMode(FullScreenMode mode)
    {
        switch (mode)
        {
            case FullScreenMode.FullScreen: return UnityEngine.FullScreenMode.FullScreenWindow;
            case FullScreenMode.Maximized: return UnityEngine.FullScreenMode.MaximizedWindow;
            case FullScreenMode.Windowed: return UnityEngine.FullScreenMode.Windowed;
            // An index past the three entries, cast in OnValueChanged, lands here and becomes a
            // full screen window.
            default: return UnityEngine.FullScreenMode.FullScreenWindow;
        }
    }

    public FullScreenMode FromScreenModeToFullScreenMode(UnityEngine.FullScreenMode mode)
    {
        switch (mode)
        {
            case UnityEngine.FullScreenMode.MaximizedWindow: return FullScreenMode.Maximized;
            case UnityEngine.FullScreenMode.Windowed: return FullScreenMode.Windowed;
            // ExclusiveFullScreen and FullScreenWindow both map to the FullScreen entry, so the
            // dropdown does not tell them apart.
            default: return FullScreenMode.FullScreen;
        }
    }
}
