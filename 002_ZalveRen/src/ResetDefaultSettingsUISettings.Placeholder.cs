// Placeholder of ResetDefaultSettingsUISettings (ResetDefaultSettingsUISettings.cs, joined by the graphics
// settings issue), with only what the experiment shell calls: delete this file once that file is joined.
using System.Collections.Generic;
using UnityEngine;

public class ResetDefaultSettingsUISettings : MonoBehaviour
{
    public List<CanvasGroup> ButtonsCanvasGroups;

    public void ReActivateCanvasGroups()
    {
        foreach (CanvasGroup CanvasGroup in ButtonsCanvasGroups)
        {
            CanvasGroup.interactable = true;
        }
    }
}
