/*
 * Mirrors an FPS toggle into the public IsOn field. ManageCurrentFpsState reads toggle.isOn
 * instead of its argument, so SetValue stores the toggle's state from before its assignment.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowFpsUISettings : MonoBehaviour
{
    public Toggle toggle;

    public bool IsOn;

    void Start()
    {
        ManageCurrentFpsState(toggle.isOn);
    }

    public void OnValueChanged()
    {
        ManageCurrentFpsState(toggle.isOn);
    }

    public void SetValue(bool enabled)
    {
        ManageCurrentFpsState(enabled);

        toggle.isOn = enabled;
    }

   

    public void ManageCurrentFpsState(bool Enabled)
    {
        IsOn = toggle.isOn;
    }
}
