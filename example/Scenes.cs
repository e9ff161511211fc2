// The engine's part for the first two scenes: the objects the login scene (build index 0) and the
// dashboard (build index 1) hold, their fields set and their events joined as the Inspector does.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program must call Register before SceneManager.LoadScene(0), so that build indices 0 and 1 have
/// builders. Each builder makes every object of its scene anew and wires it the way the Inspector
/// would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineLoop.RegisterScene(0, "LogIn", BuildLogIn);
        EngineLoop.RegisterScene(1, "Dashboard", BuildDashboard);
    }

    /// <summary>
    /// Each UI object gets a RectTransform from creation. SetParent with false keeps the child's
    /// local values rather than its world position. With no parent the object stays at the scene
    /// root, as both canvases do.
    /// </summary>
    public static T Ui<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// LogIn sits on the canvas itself. Its input fields, button, error texts and loader are all
    /// reached through its fields, so Program needs only FindObjectOfType&lt;LogIn&gt;() to drive
    /// the login.
    /// </summary>
    static void BuildLogIn()
    {
        var canvas = Ui<Canvas>("Canvas");
        new GameObject("EventSystemChecker").AddComponent<EventSystemChecker>();
        var login = canvas.gameObject.AddComponent<LogIn>();
        login.userInputField = Ui<TMP_InputField>("UserInput", canvas.transform);
        login.passFieldLogIn = Ui<TMP_InputField>("Password", canvas.transform);
        login.submitButtonLogIn = Ui<Button>("Submit", canvas.transform);
        // Submit starts not interactable. Both input fields call VerifyInputs1 on every change
        // (hooked below), so Program types the name and password before it presses Submit.
        login.submitButtonLogIn.interactable = false;
        login.submitButtonLogInImage = login.submitButtonLogIn.gameObject.AddComponent<Image>();
        login.ER1 = Ui<TextMeshProUGUI>("ER1", canvas.transform).gameObject;
        login.ER2 = Ui<TextMeshProUGUI>("ER2", canvas.transform).gameObject;
        // Program prints these texts when the login fails. Its wait loop also stops as soon as
        // either object turns active, so both must start hidden, as the next lines make them.
        login.ER1.GetComponent<TMP_Text>().text = "Wrong password";
        login.ER2.GetComponent<TMP_Text>().text = "User not found";
        login.ER1.SetActive(false);
        login.ER2.SetActive(false);
        // The levelloadMain loader shares the canvas and is reached through login.Dashboard. Its
        // loading screen holds the slider as a child and is hidden until something turns it on.
        login.Dashboard = canvas.gameObject.AddComponent<levelloadMain>();
        login.Dashboard.loadingScreen = Ui<Image>("LoadingScreen", canvas.transform).gameObject;
        login.Dashboard.slider = Ui<Slider>("Slider", login.Dashboard.loadingScreen.transform);
        login.Dashboard.loadingScreen.SetActive(false);
        // The discard parameter drops the changed text, so VerifyInputs1 is called with no
        // argument whichever field changed.
        login.userInputField.onValueChanged.AddListener(_ => login.VerifyInputs1());
        login.passFieldLogIn.onValueChanged.AddListener(_ => login.VerifyInputs1());
        login.submitButtonLogIn.onClick.AddListener(login.CallLogIn);
        canvas.gameObject.AddComponent<InputSubmit>().submitButton = login.submitButtonLogIn;
        Ui<Button>("Quit", canvas.transform).onClick.AddListener(canvas.gameObject.AddComponent<QuiteApp>().OnQuiteButtonClicked);
    }

    /// <summary>
    /// Program reads ProfileName and the LanguageManager's language and section once build index 1
    /// is active.
    /// </summary>
    static void BuildDashboard()
    {
        var canvas = Ui<Canvas>("Canvas");
        new GameObject("EventSystemChecker").AddComponent<EventSystemChecker>();
        canvas.gameObject.AddComponent<CheckAccountScript>().ProfileName = Ui<TextMeshProUGUI>("ProfileName", canvas.transform);
        var logout = Ui<Button>("LogOut", canvas.transform);
        logout.onClick.AddListener(logout.gameObject.AddComponent<LogOutDashboard>().Endsession);

        var lang = canvas.gameObject.AddComponent<LanguageManager>();
        lang.CurrentLanguage = new LanguageSerializationClass { Language = LanguageType.Arabic };
        // This list must exist before either BuildLanguagePanel call, because each call adds its
        // panel to it.
        lang.DashBoardLanguageSlots = new List<LanguageSlot>();
        // The assignments inside the argument list create the manager's list fields and pass those
        // same list objects in. BuildLanguagePanel therefore fills the manager's lists directly,
        // and its returned component becomes ArabicOnClickButtonColors or
        // EnglishOnClickButtonColors.
        lang.ArabicOnClickButtonColors = BuildLanguagePanel(lang, LanguageType.Arabic, canvas.transform, lang.ArabicSections = new List<GameObject>(),
            lang.ArabicSectionHeaders = new List<GameObject>(), lang.ArabicSectionGeneralHeaders = new List<GameObject>(), lang.ArabicSectionsContent = new List<OpenSectionAnimator>());
        lang.EnglishOnClickButtonColors = BuildLanguagePanel(lang, LanguageType.English, canvas.transform, lang.EnglishSections = new List<GameObject>(),
            lang.EnglishSectionHeaders = new List<GameObject>(), lang.EnglishSectionGeneralHeaders = new List<GameObject>(), lang.EnglishSectionsContent = new List<OpenSectionAnimator>());
        // Since C# 5 the foreach variable is new on each pass, so each button's lambda keeps its
        // own language name. SetCurrentLanguage runs before OnLanguageChanged.
        foreach (var language in new[] { "Arabic", "English" })
            Ui<Button>(language, canvas.transform).onClick.AddListener(() => { lang.SetCurrentLanguage(language); lang.OnLanguageChanged(); });
    }

    // One language's dashboard panel: five tabs tinted by OnClickButtonColor, and for each section
    // (Chemistry, Physics, Biology, Explore) its cards, header and general header; a tab shows its section.
    static OnClickButtonColor BuildLanguagePanel(LanguageManager lang, LanguageType language, Transform canvas,
        List<GameObject> sections, List<GameObject> headers, List<GameObject> generalHeaders, List<OpenSectionAnimator> contents)
    {
        var panel = Ui<Image>(language + "Dashboard", canvas).transform;
        lang.DashBoardLanguageSlots.Add(new LanguageSlot { Language = language, Panels = new List<GameObject> { panel.gameObject } });
        var colors = panel.gameObject.AddComponent<OnClickButtonColor>();
        // There are five tabs for four sections. The loop below binds Tab1 to Tab3 to the first
        // three sections and Tab5 to the fourth, so Tab4 gets no listener here.
        var tabs = new GameObject[5];
        for (int t = 0; t < 5; t++) (tabs[t] = Ui<Button>("Tab" + (t + 1), panel).gameObject).AddComponent<Image>();
        colors.button1 = tabs[0]; colors.button2 = tabs[1]; colors.button3 = tabs[2]; colors.button4 = tabs[3]; colors.button5 = tabs[4];
        // The order must match ExperimentDashBoardSections values 0 to 3, because index s picks
        // both the setter and the enum name used for the objects.
        var setters = new Action[] { lang.SetCurrentSectionChemistry, lang.SetCurrentSectionPhysics, lang.SetCurrentSectionBiology, lang.SetCurrentSectionExplore };
        for (int s = 0; s < setters.Length; s++)
        {
            // For example, s = 1 gives the name of enum value 1. That name prefixes the section's
            // objects (Section, Card1 to Card3, Header, GeneralHeader) and fills both header
            // texts.
            string name = ((LanguageManager.ExperimentDashBoardSections)s).ToString();
            // Contents, sections, headers and generalHeaders each grow by one per pass. Index s
            // then names the same section in all four lists, which the listener relies on.
            contents.Add(Ui<OpenSectionAnimator>(name + "Section", panel));
            sections.Add(contents[s].gameObject);
            for (int c = 1; c <= 3; c++) Ui<Image>(name + "Card" + c, contents[s].transform);
            headers.Add(Ui<TextMeshProUGUI>(name + "Header", panel).gameObject);
            generalHeaders.Add(Ui<TextMeshProUGUI>(name + "GeneralHeader", panel).gameObject);
            headers[s].GetComponent<TMP_Text>().text = generalHeaders[s].GetComponent<TMP_Text>().text = name;
            // n copies s because a for variable is one variable shared by every pass. Without the
            // copy, every lambda would read s after the loop ends (4), and setters[4] would be out
            // of range.
            int n = s;
            tabs[s < 3 ? s : 4].GetComponent<Button>().onClick.AddListener(() =>
            {
                setters[n]();
                // Only section n, its header and its general header stay active. All other
                // sections of this language's panel are hidden.
                for (int k = 0; k < sections.Count; k++)
                    foreach (var shown in new[] { sections[k], headers[k], generalHeaders[k] }) shown.SetActive(k == n);
                // lang.CurrentSection is read after setters[n] has run, so it sees whatever that
                // setter changed.
                colors.ChangeButtonColor(lang.CurrentSection);
                contents[n].PlayCardsAnimations();
            });
        }
        return colors;
    }
}
