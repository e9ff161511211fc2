/*
 * Keeps the dashboard language in EvlaTroLang.json and drives the dashboard from it. Start reads
 * the file, or writes the inspector's language when there is none, then shows one section.
 * SetCurrentLanguage saves a new choice and switches the language panels. OnLanguageChanged shows
 * the Chemistry section of the current language with its headers, card animation and button
 * colours. Arabic and English keep parallel lists indexed by ExperimentDashBoardSections.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

/// <summary>
/// None marks a string that FromStringToLanguageType does not recognise; OnLanguageChanged shows no
/// section for it.
/// </summary>
[Serializable]
public enum LanguageType
{
    None,
    Arabic,
    English
};
[Serializable]
public class LanguageSerializationClass
{
    public LanguageType Language;
}
/// <summary>
/// Panels that are active only while Language is the current language.
/// </summary>
[Serializable]
public class LanguageSlot
{
    public LanguageType Language;
    public List<GameObject> Panels;
}
public class LanguageManager : MonoBehaviour
{
    public LanguageSerializationClass CurrentLanguage;
    public List<LanguageSlot> DashBoardLanguageSlots;
    string SerializationPath;

    [Header("Sections Animator")]
    public List<OpenSectionAnimator> ArabicSectionsContent;
    public List<OpenSectionAnimator> EnglishSectionsContent;
    public List<GameObject> ArabicSections;
    public List<GameObject> EnglishSections;

    public List<GameObject> ArabicSectionHeaders;
    public List<GameObject> EnglishSectionHeaders;

    public List<GameObject> ArabicSectionGeneralHeaders;
    public List<GameObject> EnglishSectionGeneralHeaders;

    public OnClickButtonColor ArabicOnClickButtonColors;
    public OnClickButtonColor EnglishOnClickButtonColors;

    /// <summary>
    /// Each member's int value is the index into the section, header, content and general-header
    /// lists: Chemistry 0, Physics 1, Biology 2, Explore 3. The lists must therefore be ordered the
    /// same way.
    /// </summary>
    [Serializable]
    public enum ExperimentDashBoardSections
    {
        Chemistry,
        Physics,
        Biology,
        Explore,
    }

    public ExperimentDashBoardSections CurrentSection;

    private void Start()
    {
        
        if (Application.isEditor)
        {
            SerializationPath = Application.dataPath;
        }
        else
        {
            SerializationPath = Application.persistentDataPath;
        }
        SerializationPath = Path.Combine(SerializationPath, "EvlaTroLang.json");

        // A readable file overrides the inspector's language, and a missing file is created from
        // it, so the file exists after the first run.
        if (File.Exists(SerializationPath))
        {
            Deserialize();
        }
        // in case the language config file isn't found, we store current langauge
        else
        {
            Serialize(CurrentLanguage.Language);
        }
        OnLanguageChanged();


    }

    #region Actions

    /// <summary>
    /// An unknown string keeps the current language, but the file is still rewritten and the panels
    /// swapped. Only the dashboard panels change here; the section lists change when
    /// OnLanguageChanged runs.
    /// </summary>
    public void SetCurrentLanguage(string language)
    {
        LanguageType languageType = FromStringToLanguageType(language);
        CurrentLanguage.Language = languageType == LanguageType.None ? CurrentLanguage.Language : languageType;

        Serialize(CurrentLanguage.Language);
    }

    LanguageType FromStringToLanguageType(string language)
    {
        // Matching is exact and case-sensitive, so "english" gives None.
        if (language == "Arabic")
            return LanguageType.Arabic;
        if (language == "English")
            return LanguageType.English;

        return LanguageType.None;
    }

    void Serialize(LanguageType type)
    {
        LanguageSerializationClass cls = new LanguageSerializationClass
        {
            Language = type
        };

        string json = JsonUtility.ToJson(cls);

        // WriteAllText replaces any earlier content of the file.
        File.WriteAllText(SerializationPath, json);

        SwapPanels();
    }

    private void Deserialize()
    {
        LanguageSerializationClass languageSerialization = JsonUtility.FromJson<LanguageSerializationClass>(File.ReadAllText(SerializationPath));

        // If parsing yields null, the inspector's language stays and the panels are left as they
        // are.
        if(languageSerialization != null)
        {
            CurrentLanguage.Language = languageSerialization.Language;
            SwapPanels();
        }
    }

    private void SwapPanels()
    {
        foreach (LanguageSlot Slot in DashBoardLanguageSlots)
        {
            if (Slot.Language == CurrentLanguage.Language)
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

    public void OnLanguageChanged()
    {
        // The section is reset to Chemistry on every call, so index 0 is shown whatever
        // CurrentSection held before.
        SetCurrentSectionChemistry();
        
        if (CurrentLanguage.Language == LanguageType.Arabic)
        {
            int Iteration = 0;
            // Each Arabic section is hidden along with its headers, then only the one whose index
            // equals CurrentSection is shown again. ArabicSectionHeaders and
            // ArabicSectionGeneralHeaders need at least as many entries as ArabicSections, and
            // ArabicSectionsContent needs enough to reach that index.
            foreach (GameObject ArabicSection in ArabicSections)
            {
                ArabicSection.SetActive(false);
                ArabicSectionHeaders[Iteration].SetActive(false);
                ArabicSectionGeneralHeaders[Iteration].SetActive(false);

                if (Iteration == (int)CurrentSection)
                {
                    ArabicSection.SetActive(true);
                    ArabicSectionHeaders[Iteration].SetActive(true);
                    ArabicSectionGeneralHeaders[Iteration].SetActive(true);
                    ArabicSectionsContent[Iteration].PlayCardsAnimations();
                }

                Iteration++;
            }

            ArabicOnClickButtonColors.ChangeButtonColor(CurrentSection);
        }

        if (CurrentLanguage.Language == LanguageType.English)
        {
            int Iteration = 0;
            foreach (GameObject EnglishSection in EnglishSections)
            {
                EnglishSection.SetActive(false);
                EnglishSectionHeaders[Iteration].SetActive(false);
                EnglishSectionGeneralHeaders[Iteration].SetActive(false);

                if (Iteration == (int)CurrentSection)
                {
                    EnglishSection.SetActive(true);
                    EnglishSectionHeaders[Iteration].SetActive(true);
                    EnglishSectionGeneralHeaders[Iteration].SetActive(true);
                    EnglishSectionsContent[Iteration].PlayCardsAnimations();
                }

                Iteration++;
            }

            EnglishOnClickButtonColors.ChangeButtonColor(CurrentSection);
        }
    }

    /// <summary>
    /// These setters only store the section and none refreshes the UI; OnLanguageChanged resets the
    /// value to Chemistry.
    /// </summary>
    public void SetCurrentSectionChemistry()
    {
        CurrentSection = ExperimentDashBoardSections.Chemistry;
    }

    public void SetCurrentSectionPhysics()
    {
        CurrentSection = ExperimentDashBoardSections.Physics;
    }
    
    public void SetCurrentSectionBiology()
    {
        CurrentSection = ExperimentDashBoardSections.Biology;
    }
    
    public void SetCurrentSectionExplore()
    {
        CurrentSection = ExperimentDashBoardSections.Explore;
    }
    #endregion
}
