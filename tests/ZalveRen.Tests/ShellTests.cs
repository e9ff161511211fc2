/*
 * Tests for the experiment shell: the main UI managers' intro and panel tweens, the steps panel
 * swapper, level loading and reset, the language and internet checks, the PDF viewer, the menu
 * camera lock, and file downloading. BuildShell fills a UI manager's public fields by reflection,
 * and OpenShell also plays its intro out, so each test starts from the layout it needs. Level and
 * experiment scenes are registered as builders for given scene indices before they are loaded. The
 * download tests run a local HTTP listener, and the folder-watcher test points the working
 * directory at a temporary build folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ShellTests : EngineTest
{
    /// <summary>
    /// StepsSwapper.swapping is static and so outlives a test. Each test resets it to false.
    /// </summary>
    public ShellTests() { StepsSwapper.swapping = false; }

    /// <summary>
    /// Returns dynamic so the same tests can drive either UI manager type by member name. Every
    /// public field of one of the handled UI types gets an object named after the field under one
    /// canvas.
    /// </summary>
    internal static dynamic BuildShell(Type type)
    {
        MonoBehaviour ui = null;
        EngineLoop.Build(() =>
        {
            new GameObject("StepManager").AddComponent<ExperimentStepManager>();
            var canvas = Scenes.Ui<Canvas>("Shell").transform;
            ui = (MonoBehaviour)canvas.gameObject.AddComponent(type);
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType == typeof(RectTransform)) f.SetValue(ui, Scenes.Ui<RectTransform>(f.Name, canvas));
                else if (f.FieldType == typeof(Image)) f.SetValue(ui, Scenes.Ui<Image>(f.Name, canvas));
                else if (f.FieldType == typeof(List<RectTransform>))
                    f.SetValue(ui, Enumerable.Range(1, 2).Select(i => Scenes.Ui<RectTransform>(f.Name + i, canvas)).ToList());
                else if (f.FieldType == typeof(GameObject))
                {
                    var go = Scenes.Ui<RectTransform>(f.Name, canvas).gameObject;
                    // Of the GameObject fields, only TableArrowImageOpen starts active, matching a
                    // closed table.
                    go.SetActive(f.Name == "TableArrowImageOpen");
                    f.SetValue(ui, go);
                }
            }
            // AimCount, GlowManager and Temp are looked up by name, so both manager types need
            // those public fields.
            type.GetField("AimCount").SetValue(ui, 2);
            var glow = new GameObject("Glow").AddComponent<ExperimentGlowManager>();
            glow.GlowSteps = new List<_GlowStep>();
            // The glow manager starts disabled and has no steps. The intro test checks that
            // leaving the intro enables it.
            glow.enabled = false;
            type.GetField("GlowManager").SetValue(ui, glow);
            var settings = new GameObject("Settings").AddComponent<ResetDefaultSettingsUISettings>();
            settings.ButtonsCanvasGroups = new List<CanvasGroup> { new GameObject("SettingsButtons").AddComponent<CanvasGroup>() };
            type.GetField("Temp").SetValue(ui, settings);
        });
        return ui;
    }

    internal static dynamic OpenShell(Type type)
    {
        var ui = BuildShell(type);
        // Six seconds finishes the intro. Playing it backward then takes under two seconds, and
        // after that the buttons accept input.
        EngineLoop.Run(6f);
        ui.PlayIntoSeqBackward();
        EngineLoop.Run(2f);
        return ui;
    }

    [Theory, InlineData(typeof(MainUIManagerAnimator)), InlineData(typeof(MainUIManagerEnglish))]
    public void TheIntroPlaysWithTheButtonsLockedAndLeavesOnStart(Type type)
    {
        var ui = BuildShell(type);
        EngineLoop.Step();
        Assert.True(ui.AimsCanvas.activeSelf && ui.BlurrBackGroundCanvas.activeSelf);
        // During the intro the buttons ignore raycasts, so no panel can open over it.
        Assert.False(ui.StepsButton.raycastTarget || ui.PhoneMenuButton.raycastTarget || ui.TableArrowButton.raycastTarget);
        EngineLoop.Run(6f);
        // After six seconds the intro has reached its end layout: start button at y 70, aims panel
        // 1634 wide, blur image at full height.
        Assert.Equal(70f, (float)ui.StartButton.anchoredPosition3D.y);
        Assert.Equal(1634f, (float)ui.AimsPanle.sizeDelta.x);
        Assert.Equal(1f, (float)ui.BlurryImage.localScale.y);
        Assert.False(ui.StepsButton.raycastTarget || ui.GlowManager.enabled);

        ui.PlayIntoSeqBackward();
        EngineLoop.Run(2f);
        Assert.False(ui.AimsCanvas.activeSelf || ui.BlurrBackGroundCanvas.activeSelf);
        Assert.Equal(0f, (float)ui.BlurryImage.localScale.y);
        Assert.True(ui.StepsButton.raycastTarget && ui.PerspectiveButton.raycastTarget && ui.PhoneMenuButton.raycastTarget);
        Assert.True(ui.TableArrowButton.raycastTarget && ui.RecordButton.raycastTarget && ui.GlowManager.enabled);
    }

    [Theory, InlineData(typeof(MainUIManagerAnimator)), InlineData(typeof(MainUIManagerEnglish))]
    public void TheSidePanelsOpenAndCloseWhereTheyBelong(Type type)
    {
        var ui = OpenShell(type);
        // Each toggle opens the panel and the next one closes it. The 0.7 s waits cover the slide
        // between x 0 and x 520.
        ui.ToggleStepsPanel();
        EngineLoop.Run(0.7f);
        Assert.True(ui.StepsCanvas.activeSelf);
        Assert.Equal(0f, (float)ui.StepsArea.anchoredPosition3D.x);
        Assert.Equal(44f, (float)ui.RightStepsArrow.anchoredPosition3D.y);
        ui.ToggleStepsPanel();
        EngineLoop.Run(0.7f);
        Assert.Equal(520f, (float)ui.StepsArea.anchoredPosition3D.x);
        Assert.False(ui.StepsCanvas.activeSelf);

        ui.ToggleControlsPanel();
        EngineLoop.Run(0.3f);
        Assert.True(ui.PerspectiveButtonsCanvas.activeSelf);
        Assert.Equal(210f, (float)ui.ControlMenu.sizeDelta.x);
        // Opening the phone menu closes the controls panel, so the perspective buttons hide and
        // the control menu shrinks to width 0.
        ui.TogglePhoneMenuPanel();
        EngineLoop.Run(0.9f);
        Assert.Equal(new Vector2(193, 438), (Vector2)ui.PhoneMenu.sizeDelta);
        Assert.False(ui.PerspectiveButtonsCanvas.activeSelf);
        Assert.Equal(0f, (float)ui.ControlMenu.sizeDelta.x);
        ui.TogglePhoneMenuPanel();
        EngineLoop.Run(0.4f);
        Assert.Equal(0f, (float)ui.PhoneMenu.sizeDelta.y);
        Assert.False(ui.PhoneMenuCanvas.activeSelf);

        ui.ToggleGraphicsSettingsPanel();
        EngineLoop.Run(1.8f);
        Assert.True(ui.GraphicsSettingsCanvas.activeSelf && ui.BlurrBackGroundCanvas.activeSelf);
        Assert.Equal(12f, (float)ui.GraphicsSettingsMenu.localPosition.y);
        // While graphics settings are open, the steps button ignores raycasts. Closing them brings
        // it back.
        Assert.False(ui.StepsButton.raycastTarget);
        ui.ToggleGraphicsSettingsPanel();
        EngineLoop.Run(1.5f);
        Assert.Equal(600f, (float)ui.GraphicsSettingsMenu.localPosition.y);
        Assert.False(ui.GraphicsSettingsCanvas.activeSelf || ui.BlurrBackGroundCanvas.activeSelf);
        Assert.True(ui.StepsButton.raycastTarget);

        ui.TogglePDFPanel();
        EngineLoop.Run(0.8f);
        Assert.True(ui.PDFCanvas.activeSelf);
        Assert.Equal(-30f, (float)ui.ControlButtons.anchoredPosition3D.y);
        ui.TogglePDFPanel();
        EngineLoop.Run(0.8f);
        Assert.False(ui.PDFCanvas.activeSelf);
        Assert.Equal(-4f, (float)ui.ControlButtons.anchoredPosition3D.y);
        // After the PDF panel closes, the control buttons are back at y -4 and the open-close
        // arrow reads 180 degrees, compared to two decimals.
        Assert.Equal(180f, (float)ui.ControlButtonsOpenCloseArrowTransform.localEulerAngles.z, 2);
    }

    [Theory, InlineData(typeof(MainUIManagerAnimator)), InlineData(typeof(MainUIManagerEnglish))]
    public void TheTableResultsVideoAndResetButtonsMoveToTheirPlaces(Type type)
    {
        var ui = OpenShell(type);
        // Opening the table moves the panel to x -121.5 and the show-result button to x -225, and
        // swaps the arrow images. Closing it moves the panel back to x 120.6.
        ui.PlayOpenTable();
        EngineLoop.Run(0.8f);
        Assert.Equal(-121.5f, (float)ui.TablePanel.anchoredPosition.x);
        Assert.Equal(-225f, (float)ui.TableShowResultButtonTransf.anchoredPosition.x);
        Assert.True(ui.TableArrowImageClose.activeSelf);
        Assert.False(ui.TableArrowImageOpen.activeSelf);
        ui.PlayCloseTable();
        EngineLoop.Run(0.8f);
        Assert.Equal(120.6f, (float)ui.TablePanel.anchoredPosition.x);
        Assert.Equal(-10f, (float)ui.TableArrow.anchoredPosition.x);
        Assert.True(ui.TableArrowImageOpen.activeSelf);

        ui.Show_ShowResultsButton();
        EngineLoop.Run(0.8f);
        Assert.Equal(-10f, (float)ui.TableShowResultButtonTransf.anchoredPosition.x);
        // Showing the results button puts it at x -10. Toggling the table afterwards moves it to x
        // -250.
        ui.ToggleTablePanel();
        EngineLoop.Run(0.8f);
        Assert.Equal(-250f, (float)ui.TableShowResultButtonTransf.anchoredPosition.x);

        ui.PlayVideoSectionGoLeft();
        // The video section slides 670 to the left and then back to 0.
        EngineLoop.Run(0.6f);
        Assert.Equal(-670f, (float)ui.VideoSliderSection.anchoredPosition3D.x);
        ui.PlayVideoSectionGoRight();
        EngineLoop.Run(0.6f);
        Assert.Equal(0f, (float)ui.VideoSliderSection.anchoredPosition3D.x);

        ui.PlayOpenResetExperimentButton();
        EngineLoop.Run(0.8f);
        Assert.True(ui.ResetButtonCanvas.activeSelf);
        Assert.Equal(15f, (float)ui.ResetButtonTransf.anchoredPosition3D.y);
    }

    [Fact]
    public void TheStepsPanelSwapsOnAStepChangeAndWaitsMeanwhile()
    {
        var ui = OpenShell(typeof(MainUIManagerAnimator));
        StepsSwapper swapper = null;
        StepsSwitcher switcher = null;
        GameObject first = null, second = null, nextTools = null;
        EngineLoop.Build(() =>
        {
            swapper = Scenes.Ui<StepsSwapper>("StepsArea", ui.StepsArea);
            swapper.gameObject.AddComponent<Animation>();
            first = Scenes.Ui<TextMeshProUGUI>("Step0", swapper.transform).gameObject;
            second = Scenes.Ui<TextMeshProUGUI>("Step1", swapper.transform).gameObject;
            second.SetActive(false);
            swapper.Steps = new List<Step> { new Step { GameManagerStepIndex = 0, StepGameObject = first }, new Step { GameManagerStepIndex = 1, StepGameObject = second } };
            switcher = new GameObject("Switcher").AddComponent<StepsSwitcher>();
            nextTools = new GameObject("NextTools");
            nextTools.SetActive(false);
            switcher.NextStepObjectsRefs = new[] { nextTools };
        });
        EngineLoop.Step();
        // Ending the step starts the swap animation, and swapping stays true until the steps are
        // swapped.
        ExperimentStepManager.Instance.EndStep();
        EngineLoop.Step();
        Assert.True(StepsSwapper.swapping);
        Assert.Equal("DefualtStepsAnim", swapper.GetComponent<Animation>().LastPlayed);

        // Toggling the steps panel here closes it, since OpenShell left it shut and the panel did
        // not open on its own during the swap.
        ui.ToggleStepsPanel();
        EngineLoop.Run(0.7f);
        Assert.False(ui.StepsCanvas.activeSelf);
        swapper.SwapSteps();
        // Swapping hides the step 0 text and shows step 1's text.
        swapper.EndSwapping();
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);
        ui.ToggleStepsPanel();
        EngineLoop.Run(0.7f);
        Assert.True(ui.StepsCanvas.activeSelf);

        // SwitchScenes shows the next step's tools and leaves the step manager at 3. On the next
        // frame swapping is false again.
        switcher.SwitchScenes();
        Assert.True(nextTools.activeSelf);
        Assert.Equal(3, ExperimentStepManager.Instance.CurrentStep);
        EngineLoop.Step();
        Assert.False(StepsSwapper.swapping);
    }

    static void RegisterLevels()
    {
        // Scenes 0 to 3 are registered alike. Each has a loadlevel with an Animator transition, a
        // RestLevel and a ForcedReset.
        for (int i = 0; i < 4; i++)
            EngineLoop.RegisterScene(i, "Level" + i, () =>
            {
                var level = new GameObject("Level");
                level.AddComponent<loadlevel>().transition = level.AddComponent<Animator>();
                level.AddComponent<RestLevel>();
                level.AddComponent<ForcedReset>();
            });
    }

    [Fact]
    public void LoadLevelPlaysTheTransitionThenLoadsMainNextOrTheOneAfter()
    {
        RegisterLevels();
        SceneManager.LoadScene(1);
        EngineLoop.Step();
        var level = Object.FindObjectOfType<loadlevel>();
        // From scene 1, LoadNextLevel2 fires the start trigger and still shows scene 1 at 0.9 s.
        // Between 0.9 s and 1.1 s it loads scene 3, two indices on.
        level.LoadNextLevel2();
        Assert.Equal("start", level.transition.Triggers.Last());
        EngineLoop.Run(0.9f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        EngineLoop.Run(0.2f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        // loadmain goes to scene 0 and LoadNextLevel1 goes one index on, each after the same
        // transition delay of about a second.
        Object.FindObjectOfType<loadlevel>().loadmain();
        EngineLoop.Run(1.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Object.FindObjectOfType<loadlevel>().LoadNextLevel1();
        EngineLoop.Run(1.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ResetSceneAndTheResetButtonReloadTheScene()
    {
        RegisterLevels();
        SceneManager.LoadScene(2);
        EngineLoop.Step();
        var before = Object.FindObjectOfType<RestLevel>();
        // Reloading replaces the scene's objects: the old RestLevel compares equal to null and a
        // new one exists, still in scene 2.
        before.ResetScene();
        EngineLoop.Step();
        var after = Object.FindObjectOfType<RestLevel>();
        Assert.True(before == null && after != null);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        // Holding the ResetObject axis reloads the scene within two steps. After three more steps
        // with the axis still held, the object found then still exists, so the scene was not
        // reloaded a second time.
        Input.SetAxis("ResetObject", 1f);
        EngineLoop.Step(2);
        var reloaded = Object.FindObjectOfType<RestLevel>();
        EngineLoop.Step(3);
        Input.SetAxis("ResetObject", 0f);
        Assert.True(after == null && reloaded != null);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheResetButtonShowsOnceAtTheFinalStep()
    {
        ShowResetExpriment show = null, off = null;
        EngineLoop.Build(() =>
        {
            var steps = new GameObject("GameManager").AddComponent<GameSteps>();
            show = new GameObject("Reset").AddComponent<ShowResetExpriment>();
            off = new GameObject("ResetOff").AddComponent<ShowResetExpriment>();
            foreach (var s in new[] { show, off })
            {
                s.GameManager = steps;
                s.FinalGameManagerStep = 2;
                s.ResetButton = s.gameObject.AddComponent<Animator>();
            }
            // This second button is given Run false and so must never play.
            off.Run = false;
        });
        EngineLoop.Step();
        // A plain end only reaches step 1, below FinalGameManagerStep 2, so nothing plays. Jumping
        // to 2 plays the reset animation exactly once within three steps.
        show.GameManager.OnEndStep();
        EngineLoop.Step();
        Assert.Empty(show.ResetButton.Played);
        show.GameManager.OnEndStep(2);
        EngineLoop.Step(3);
        Assert.Equal(new[] { "ResetExperimentMainButton" }, show.ResetButton.Played);
        Assert.Empty(off.ResetButton.Played);
    }

    static void RegisterExperiment()
    {
        // Scene 2 is an experiment that starts in Arabic and has one no-internet message and one
        // UI panel per language. Arabic comes first, so index 0 is Arabic and index 1 is English.
        EngineLoop.RegisterScene(2, "Experiment", () =>
        {
            var lang = new GameObject("LanguageManager").AddComponent<ExperimentLanguageManager>();
            lang.CurrentLanguage = LanguageType.Arabic;
            lang.LanguageSlots = new List<LanguageSlot>();
            var check = lang.gameObject.AddComponent<InternetCheck>();
            check.LanguageManager = lang;
            foreach (var language in new[] { LanguageType.Arabic, LanguageType.English })
            {
                var message = Scenes.Ui<TextMeshProUGUI>(language + "NoInternet");
                message.gameObject.SetActive(false);
                check.NoInternetMessages.Add(message.gameObject);
                lang.LanguageSlots.Add(new LanguageSlot { Language = language, Panels = new List<GameObject> { Scenes.Ui<Canvas>(language + "UI").gameObject } });
            }
        });
    }

    [Fact]
    public void AnExperimentOpensInTheLanguageChosenOnTheDashboard()
    {
        Scenes.Register();
        RegisterExperiment();
        SceneManager.LoadScene(1);
        EngineLoop.Step();
        // The language chosen in the dashboard scene carries into the experiment scene loaded
        // after it.
        Object.FindObjectOfType<LanguageManager>().SetCurrentLanguage("English");
        SceneManager.LoadScene(2);
        EngineLoop.Step();
        Assert.Equal(LanguageType.English, Object.FindObjectOfType<ExperimentLanguageManager>().CurrentLanguage);
        Assert.True(GameObject.Find("EnglishUI").activeSelf);
        // GameObject.Find returns null for inactive objects, so the Arabic panel has been hidden.
        Assert.Null(GameObject.Find("ArabicUI"));
    }

    [Fact]
    public void ABrokenLanguageFileIsLoggedAndTheSceneKeepsItsDefault()
    {
        RegisterExperiment();
        // A language file that isn't valid JSON is logged as a deserialization error, and the
        // scene keeps Arabic with both panels showing.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "EvlaTroLang.json"), "{not json");
        SceneManager.LoadScene(2);
        EngineLoop.Step();
        Assert.Contains(EngineLoop.Logs, l => l.StartsWith("Error: Error during deserialization (EvlaTroLang.json)"));
        Assert.Equal(LanguageType.Arabic, Object.FindObjectOfType<ExperimentLanguageManager>().CurrentLanguage);
        Assert.True(GameObject.Find("EnglishUI").activeSelf && GameObject.Find("ArabicUI").activeSelf);
    }

    [Fact]
    public void OfflineShowsTheMessageInTheSceneLanguageAndQuitsAMinuteLater()
    {
        RegisterExperiment();
        // The stored language selects the second message, the English one.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "EvlaTroLang.json"), "{\"Language\":2}");
        SceneManager.LoadScene(2);
        // The scene runs a second while still online, so no message shows before the connection
        // drops.
        EngineLoop.Run(1f);
        var messages = Object.FindObjectOfType<InternetCheck>().NoInternetMessages;
        Assert.False(messages[1].activeSelf);
        Application.internetReachability = NetworkReachability.NotReachable;
        EngineLoop.Step();
        Assert.True(messages[1].activeSelf);
        Assert.False(messages[0].activeSelf);
        // The scene quits only once about a minute has passed after going offline: not at 59 s,
        // but by 60.1 s.
        EngineLoop.Run(59f);
        Assert.False(Application.QuitCalled);
        EngineLoop.Run(1.1f);
        Assert.True(Application.QuitCalled);
    }

    [Fact]
    public void PdfZoomStaysWithinItsLimitsAndThePageNumberFollowsTheScroll()
    {
        DPF_PageZoom zoom = null;
        DPS_PageNumber number = null;
        RectTransform pages = null;
        EngineLoop.Build(() =>
        {
            var viewer = Scenes.Ui<Mask>("Viewer");
            pages = Scenes.Ui<RectTransform>("Pages", viewer.transform);
            zoom = viewer.gameObject.AddComponent<DPF_PageZoom>();
            zoom.rectTransformToZoom = pages;
            number = viewer.gameObject.AddComponent<DPS_PageNumber>();
            number.mask = viewer;
            number.resultText = Scenes.Ui<TextMeshProUGUI>("PageNumber", viewer.transform);
            number.images = Enumerable.Range(0, 3).Select(i => Scenes.Ui<Image>("Page" + (i + 1), pages)).ToArray();
            // The three pages are 100 apart, at y 0, -100 and -200.
            for (int i = 0; i < 3; i++) number.images[i].rectTransform.anchoredPosition = new Vector2(0f, -100f * i);
        });
        zoom.ZoomIn();
        // One zoom-in gives a scale of 1.1. Fifteen more stop at the cap of 2, and twenty
        // zoom-outs stop at the floor of 0.5. The z scale stays 1.
        Assert.Equal(1.1f, pages.localScale.x, 4);
        for (int i = 0; i < 15; i++) zoom.ZoomIn();
        Assert.Equal(new Vector3(2f, 2f, 1f), pages.localScale);
        for (int i = 0; i < 20; i++) zoom.ZoomOut();
        Assert.Equal(0.5f, pages.localScale.y);
        pages.localScale = Vector3.one;

        EngineLoop.Step();
        Assert.Equal("1", number.resultText.text);
        // Scrolling the pages up by 180 reports page 3, and by 90 reports page 2.
        pages.anchoredPosition = new Vector2(0f, 180f);
        EngineLoop.Step();
        Assert.Equal("3", number.resultText.text);
        pages.anchoredPosition = new Vector2(0f, 90f);
        EngineLoop.Step();
        Assert.Equal("2", number.resultText.text);
    }

    /// <summary>
    /// An empty behaviour on the main camera lets the test see whether DisableCameras turns off the
    /// camera's scripts.
    /// </summary>
    class CameraControl : MonoBehaviour { }

    [Fact]
    public void TheMenuOverTheLabStopsTheCamerasAndTheArabicLabelReachesItsFixer()
    {
        MenuIsRunning menu = null;
        UIarabic label = null;
        EngineLoop.Build(() =>
        {
            menu = new GameObject("Menu").AddComponent<MenuIsRunning>();
            menu.MainCamera = new GameObject("Main Camera", typeof(Camera), typeof(CameraControl));
            menu.VirtualCamera = new GameObject("CM vcam", typeof(Cinemachine.CinemachineVirtualCamera));
            menu.FirstCanvus = Scenes.Ui<Canvas>("Menu1").gameObject;
            menu.SecondCanvus = Scenes.Ui<Canvas>("Menu2").gameObject;
            menu.FirstCanvus.SetActive(false);
            menu.SecondCanvus.SetActive(false);
            label = Scenes.Ui<UIarabic>("Label");
            label.txt = label.gameObject.AddComponent<TextMeshProUGUI>();
            label.gameObject.AddComponent<ArabicFixerTMPRO>();
        });
        EngineLoop.Step();
        // DisableCameras shows both menu canvases and disables the camera script and the virtual
        // camera. EnableCameras undoes both.
        menu.DisableCameras();
        Assert.True(menu.FirstCanvus.activeSelf && menu.SecondCanvus.activeSelf);
        Assert.False(menu.MainCamera.GetComponent<CameraControl>().enabled || menu.VirtualCamera.GetComponent<Cinemachine.CinemachineVirtualCamera>().enabled);
        menu.EnableCameras();
        Assert.False(menu.FirstCanvus.activeSelf || menu.SecondCanvus.activeSelf);
        Assert.True(menu.MainCamera.GetComponent<CameraControl>().enabled && menu.VirtualCamera.GetComponent<Cinemachine.CinemachineVirtualCamera>().enabled);

        // After one frame, UIarabic has passed the label's text to the fixer, and fixedText holds
        // it unchanged.
        label.txt.text = "مختبر الكيمياء";
        EngineLoop.Step();
        Assert.Equal("مختبر الكيمياء", label.GetComponent<ArabicFixerTMPRO>().fixedText);
    }

    sealed class FileServer : IDisposable
    {
        /// <summary>
        /// 200,000 bytes whose values count 0 to 255 over and over, so a download can be compared
        /// byte for byte.
        /// </summary>
        public readonly byte[] Bundle = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();
        public readonly string Url;
        public readonly ManualResetEventSlim SlowAsked = new ManualResetEventSlim();
        readonly HttpListener listener = new HttpListener();

        public FileServer()
        {
            // Listens on loopback on a free port. The accept loop hands each request to its own
            // task, so a slow reply doesn't block the next request.
            Url = "http://127.0.0.1:" + SchoolServer.SchoolServerHost.FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(async () => { while (listener.IsListening) { var c = await listener.GetContextAsync(); _ = Task.Run(() => Serve(c)); } });
        }

        void Serve(HttpListenerContext c)
        {
            try
            {
                var path = c.Request.Url.AbsolutePath;
                if (path == "/exp.bundle") { c.Response.ContentLength64 = Bundle.Length; c.Response.OutputStream.Write(Bundle, 0, Bundle.Length); }
                else if (path == "/slow") { SlowAsked.Set(); Thread.Sleep(3000); c.Response.OutputStream.Write(Bundle, 0, 1024); }
                else c.Response.StatusCode = 404;
                // Errors while replying are caught and dropped, so a connection closed by the
                // client doesn't fault the serving task.
                c.Response.Close();
            }
            catch (Exception) { }
        }

        public void Dispose() { listener.Close(); }
    }

    [Fact]
    public async Task ADownloadWritesTheFileReportsProgressAndCompletionAndABadAddressAnError()
    {
        using (var server = new FileServer())
        {
            var downloader = new FileDownloader();
            float progress = 0f;
            int completed = 0;
            var errors = new List<string>();
            downloader.OnFileDownloadProgressChanged += p => progress = p;
            downloader.OnAllDownloadsComplete += () => completed++;
            downloader.OnDownloadError += e => errors.Add(e);
            string file = Path.Combine(Application.persistentDataPath, "exp.bundle");
            await downloader.DownloadFilesAsync(server.Url + "exp.bundle", file, CancellationToken.None);
            Assert.Equal(server.Bundle, File.ReadAllBytes(file));
            // Progress may be reported off the test thread, so the test polls for up to five
            // seconds until it reaches 1.
            Assert.True(SpinWait.SpinUntil(() => progress == 1f, 5000));
            Assert.Equal(1, completed);
            Assert.Empty(errors);

            // A missing file gives one error containing 404, and the completion event still fires,
            // bringing the count to 2.
            await downloader.DownloadFilesAsync(server.Url + "missing.bundle", file + "2", CancellationToken.None);
            Assert.Contains("404", Assert.Single(errors));
            Assert.Equal(2, completed);
        }
    }

    [Fact]
    public async Task CancelDownloadStopsARunningDownload()
    {
        using (var server = new FileServer())
        {
            var downloader = new FileDownloader();
            var errors = new List<string>();
            downloader.OnDownloadError += e => errors.Add(e);
            string file = Path.Combine(Application.persistentDataPath, "slow.bundle");
            var download = downloader.DownloadFilesAsync(server.Url + "slow", file, CancellationToken.None);
            // Cancels only after the server has the request. The download must end within 1.5 s,
            // well before the server's three-second reply.
            Assert.True(server.SlowAsked.Wait(5000));
            downloader.CancelDownload();
            Assert.Same(download, await Task.WhenAny(download, Task.Delay(1500)));
            Assert.Contains("canceled", Assert.Single(errors));
            // A cancelled download leaves no file, or only an empty one.
            Assert.False(File.Exists(file) && new FileInfo(file).Length > 0);
        }
    }

    [Fact]
    public void TheDownloadFolderWatcherLogsADeletedFile()
    {
        string cwd = Environment.CurrentDirectory;
        string root = Path.Combine(Application.persistentDataPath, "build");
        // The watcher is expected to watch the data folder under the working directory, so the
        // test builds that folder and makes its parent the current directory.
        Directory.CreateDirectory(Path.Combine(root, "Obledor Labs_Data"));
        Environment.CurrentDirectory = root;
        try
        {
            var watcher = Make<DownloadDirectoryFileWatcher>();
            EngineLoop.Step();
            string file = Path.Combine(root, "Obledor Labs_Data", "exp.bundle");
            File.WriteAllText(file, "bundle");
            File.Delete(file);
            // The deletion is logged from the watcher's own thread, so the log is copied and
            // polled for up to five seconds.
            Assert.True(SpinWait.SpinUntil(() => EngineLoop.Logs.ToArray().Any(l => l.StartsWith("File or directory Deleted: ") && l.EndsWith("exp.bundle")), 5000));
            Object.Destroy(watcher.gameObject);
        }
        finally { Environment.CurrentDirectory = cwd; }
    }
}
