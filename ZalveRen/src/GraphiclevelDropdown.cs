/*
 * Maps the dropdown's option index to a quality level in reverse order through QualitySettings: 0
 * to 2, 1 to 1, 2 to 0. Other indices change nothing.
 */
using TMPro;
using UnityEngine;

public class GraphiclevelDropdown : MonoBehaviour
{
    TMP_Dropdown dropdown;
    void Start()
    {
        dropdown = GetComponent<TMP_Dropdown>();
        dropdown.onValueChanged.AddListener(OnDropdownValueChanged);
    }
    void OnDropdownValueChanged(int index)
    {
        switch (index)
        {
            case 0:
                QualitySettings.SetQualityLevel(2);
                break;
            case 1:
                QualitySettings.SetQualityLevel(1);
                break;
            case 2:
                QualitySettings.SetQualityLevel(0); 
                break;
        }
    }

}
