/*
 * Checks the dashboard scene's language choice, section tabs, card entrance and semester buttons.
 * OpenDashboard registers the scenes, loads scene 1, runs one frame and returns the scene's
 * LanguageManager. Part, Press and Tint then reach its UI by child path under that manager's
 * transform. The chosen language is stored as JSON in a file under persistentDataPath; the tests
 * read that file back, or write it before the scene loads.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DashboardTests : EngineTest
{
    /// <summary>
    /// In every tint assertion, Grey marks the selected tab and White the unselected ones.
    /// </summary>
    static readonly Color32 Grey = new Color32(245, 245, 245, 255), White = new Color32(255, 255, 255, 255);
    static string LanguageFile { get { return Path.Combine(Application.persistentDataPath, "EvlaTroLang.json"); } }

    LanguageManager OpenDashboard()
    {
        Scenes.Register();
        SceneManager.LoadScene(1);
        // The frame runs before the manager is looked up. By the time a test asserts, the saved
        // language has already been read or written.
        EngineLoop.Step();
        return Object.FindObjectOfType<LanguageManager>();
    }

    /// <summary>
    /// Paths are relative to the manager's transform. Transform.Find returns null for a wrong path,
    /// so a renamed child makes the .gameObject access throw.
    /// </summary>
    static GameObject Part(LanguageManager lang, string path) { return lang.transform.Find(path).gameObject; }
    static void Press(LanguageManager lang, string path) { Part(lang, path).GetComponent<Button>().Press(); }
    static Color32 Tint(LanguageManager lang, string path) { return Part(lang, path).GetComponent<Image>().color; }

    [Fact]
    public void ChoosingEnglishSavesItAndShowsTheEnglishChemistrySection()
    {
        var lang = OpenDashboard();
        // With no file written beforehand, opening the dashboard saves 1 and shows the Arabic
        // dashboard.
        Assert.Equal("{\"Language\":1}", File.ReadAllText(LanguageFile));
        Assert.True(Part(lang, "ArabicDashboard").activeSelf);
        Assert.False(Part(lang, "EnglishDashboard").activeSelf);

        // Pressing English rewrites the file with 2 and opens the Chemistry section with its tab
        // selected.
        Press(lang, "English");
        Assert.Equal("{\"Language\":2}", File.ReadAllText(LanguageFile));
        Assert.False(Part(lang, "ArabicDashboard").activeSelf);
        Assert.True(Part(lang, "EnglishDashboard/ChemistrySection").activeInHierarchy);
        Assert.Equal("Chemistry", Part(lang, "EnglishDashboard/ChemistryHeader").GetComponent<TMP_Text>().text);
        Assert.True(Part(lang, "EnglishDashboard/ChemistryGeneralHeader").activeSelf);
        Assert.False(Part(lang, "EnglishDashboard/PhysicsSection").activeSelf || Part(lang, "EnglishDashboard/PhysicsHeader").activeSelf);
        Assert.Equal(Grey, Tint(lang, "EnglishDashboard/Tab1"));
        Assert.Equal(White, Tint(lang, "EnglishDashboard/Tab2"));
    }

    [Fact]
    public void TheSavedLanguageIsReadAtStartAndAnUnknownOneIsRefused()
    {
        // Written before the scene loads, so the dashboard starts in English.
        File.WriteAllText(LanguageFile, "{\"Language\":2}");
        var lang = OpenDashboard();
        Assert.True(Part(lang, "EnglishDashboard").activeSelf);
        Assert.False(Part(lang, "ArabicDashboard").activeSelf);

        // An unknown language name leaves both the current language and the saved file as they
        // were.
        lang.SetCurrentLanguage("French");
        Assert.Equal(LanguageType.English, lang.CurrentLanguage.Language);
        Assert.Equal("{\"Language\":2}", File.ReadAllText(LanguageFile));
    }

    [Fact]
    public void ASectionTabShowsItsSectionAndItsCardsScaleInOneByOne()
    {
        var lang = OpenDashboard();
        EngineLoop.Run(1f);
        Press(lang, "ArabicDashboard/Tab2");
        Assert.Equal(LanguageManager.ExperimentDashBoardSections.Physics, lang.CurrentSection);
        Assert.True(Part(lang, "ArabicDashboard/PhysicsSection").activeSelf && Part(lang, "ArabicDashboard/PhysicsHeader").activeSelf);
        Assert.False(Part(lang, "ArabicDashboard/ChemistrySection").activeSelf);
        Assert.Equal(Grey, Tint(lang, "ArabicDashboard/Tab2"));
        Assert.Equal(White, Tint(lang, "ArabicDashboard/Tab1"));

        var cards = Part(lang, "ArabicDashboard/PhysicsSection").transform;
        // At 0.2 s the first card is part-scaled (between 0.55 and 0.95) while the third is still
        // inactive, so the cards appear one after another. One second later every card sits at
        // scale one.
        EngineLoop.Run(0.2f);
        Assert.True(cards.GetChild(0).gameObject.activeSelf);
        Assert.InRange(cards.GetChild(0).localScale.x, 0.55f, 0.95f);
        Assert.False(cards.GetChild(2).gameObject.activeSelf);
        EngineLoop.Run(1f);
        foreach (Transform card in cards) Assert.Equal(Vector3.one, card.localScale);

        Press(lang, "ArabicDashboard/Tab5");
        Assert.Equal(Grey, Tint(lang, "ArabicDashboard/Tab5"));
        // Choosing a language returns the section to Chemistry, even from Tab5.
        Press(lang, "Arabic");
        Assert.Equal(LanguageManager.ExperimentDashBoardSections.Chemistry, lang.CurrentSection);
        Assert.True(Part(lang, "ArabicDashboard/ChemistrySection").activeSelf);
    }

    [Fact]
    public void SemesterButtonTintsTheChosenSemester()
    {
        SemesterButton semesters = null;
        EngineLoop.Build(() =>
        {
            semesters = Scenes.Ui<SemesterButton>("Semesters");
            semesters.FirstSem = Scenes.Ui<Image>("First", semesters.transform).gameObject;
            semesters.SecondSem = Scenes.Ui<Image>("Second", semesters.transform).gameObject;
        });
        // The chosen semester gets the light blue tint with alpha 185 and the other gets light
        // grey. Choosing the first semester afterwards gives it the blue tint.
        semesters.SecondSemSelected();
        Assert.Equal(new Color32(153, 217, 234, 185), (Color32)semesters.SecondSem.GetComponent<Image>().color);
        Assert.Equal(new Color32(233, 233, 233, 255), (Color32)semesters.FirstSem.GetComponent<Image>().color);
        semesters.FirstSemSelected();
        Assert.Equal(new Color32(153, 217, 234, 185), (Color32)semesters.FirstSem.GetComponent<Image>().color);
    }
}
