/*
 * On Awake, reads the saved language from EvlaTroLang.json, the file LanguageManager writes, and
 * activates only the panels of the matching LanguageSlot; it never writes the file. Without the
 * file, CurrentLanguage and the panels keep their scene values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

public class ExperimentLanguageManager : MonoBehaviour
{
    public List<LanguageSlot> LanguageSlots;
    public LanguageType CurrentLanguage;
    string SerializationPath;

    private void Awake()
    {
        // In the editor the file sits in the Assets folder; in a build it sits in
        // persistentDataPath.
        if (Application.isEditor)
        {
            SerializationPath = Application.dataPath;
        }
        else
        {
            SerializationPath = Application.persistentDataPath;
        }
        SerializationPath = Path.Combine(SerializationPath, "EvlaTroLang.json");

        if (File.Exists(SerializationPath))
        {
            Deserialize();
        }
    }

    private void Deserialize()
    {
        // Read or parse errors are logged and leave CurrentLanguage and the panels unchanged.
        try
        {
            LanguageSerializationClass languageSerialization = JsonUtility.FromJson<LanguageSerializationClass>(File.ReadAllText(SerializationPath));

            if (languageSerialization != null)
            {
                CurrentLanguage = languageSerialization.Language;
                SwapPanels();
            }
            else
            {
                Debug.LogWarning("Failed to deserialize Language Manager data. Using default values.");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Error during deserialization (EvlaTroLang.json): " + e.Message);
        }
    }

    private void SwapPanels()
    {
        // A panel listed under two slots ends in the state set by the later slot.
        foreach (LanguageSlot Slot in LanguageSlots)
        {
            if (Slot.Language == CurrentLanguage)
            {
                foreach (GameObject Panel in Slot.Panels)
                {
                    Panel.SetActive(true);
                }
            }
            else
            {
                foreach (GameObject Panel in Slot.Panels)
                {
                    Panel.SetActive(false);
                }
            }
        }
    }
}
