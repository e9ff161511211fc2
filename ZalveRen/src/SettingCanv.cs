/*
 * Applies the given index as Unity's current quality level.
 */
using UnityEngine;

public class SettingCanv : MonoBehaviour
{
   public void SetQuality(int qulityIndex)
    {
        QualitySettings.SetQualityLevel(qulityIndex);
    }
}
