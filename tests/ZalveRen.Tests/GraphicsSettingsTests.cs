/*
 * Builds the graphics settings dialog the way the scene joins it and checks that each control
 * applies its setting and marks the static SettingsChanged flag, and that save, reset, reload and
 * close behave. SettingsDialog.Build creates every settings component under one canvas and wires
 * their dropdowns and toggles. VSync and ShowFps share one FPS toggle, the quality component
 * shares the anti-aliasing and texture dropdowns, and it gets three pipeline assets. The test
 * class clears SettingsChanged in its constructor and around each change, because the static flag
 * would otherwise carry over between tests. Saved settings are read back from JSON files under
 * Application.persistentDataPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

/// <summary>The experiment shell's graphics settings dialog, its objects joined as the scene joins them.</summary>
public class SettingsDialog
{
    public ResolutionUISettings Resolution;
    public FullScreenModesUISettings FullScreen;
    public VSyncUISettings VSync;
    public ShowFpsUISettings Fps;
    public GraphicsQualityUISettings Quality;
    public AntiAliasingUISettings AntiAliasing;
    public TextureResolutionUISettings Textures;
    public SaveSettingsUISettings Save;
    public ResetDefaultSettingsUISettings Reset;
    public Button SaveButton, ResetButton, CloseButton;
    public GameObject Canvas, FpsCanvas;
    public List<UniversalRenderPipelineAsset> Assets;

    /// <summary>
    /// Each dropdown gets a caption text so the tests can read the shown option; RefreshShownValue
    /// puts the current option into it.
    /// </summary>
    static TMP_Dropdown Dropdown(GameObject parent, string name, params string[] options)
    {
        var go = new GameObject(name);
        // Parenting every part under the canvas lets destroying the canvas take all of them with
        // it, as the scene-leave test needs.
        go.transform.SetParent(parent.transform, false);
        var dropdown = go.AddComponent<TMP_Dropdown>();
        dropdown.captionText = new GameObject("Label").AddComponent<TextMeshProUGUI>();
        dropdown.captionText.transform.SetParent(go.transform, false);
        foreach (var o in options) dropdown.options.Add(new TMP_Dropdown.OptionData(o));
        dropdown.RefreshShownValue();
        return dropdown;
    }

    static T Part<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    public static SettingsDialog Build()
    {
        var d = new SettingsDialog();
        EngineLoop.Build(() =>
        {
            var c = d.Canvas = new GameObject("GraphicsSettingsCanvas");
            d.Resolution = Part<ResolutionUISettings>(c, "Resolution");
            d.Resolution.dropdown = Dropdown(c, "ResolutionDropdown");
            d.FullScreen = Part<FullScreenModesUISettings>(c, "FullScreenMode");
            d.FullScreen.dropdown = Dropdown(c, "FullScreenDropdown", "Full Screen", "Maximized", "Windowed");

            d.VSync = Part<VSyncUISettings>(c, "VSync");
            d.VSync.toggle = Part<Toggle>(c, "VSyncToggle");
            // VSync starts on without notifying, so building the dialog raises no change; the
            // listener is added after.
            d.VSync.toggle.SetIsOnWithoutNotify(true);
            // The lambda drops the new bool and calls the parameterless handler.
            d.VSync.toggle.onValueChanged.AddListener(on => d.VSync.OnValueChanged());
            d.VSync.FpsToggle = Part<Toggle>(c, "FpsToggle");
            d.FpsCanvas = new GameObject("FpsCanvas");
            d.FpsCanvas.SetActive(false);
            d.VSync.FpsCanvas = d.FpsCanvas;
            d.Fps = Part<ShowFpsUISettings>(c, "ShowFps");
            // One toggle is both VSync's FpsToggle and the ShowFps toggle, so a single change
            // updates both FpsCanvas and IsOn.
            d.Fps.toggle = d.VSync.FpsToggle;
            d.Fps.toggle.onValueChanged.AddListener(on => d.Fps.OnValueChanged());

            // There are three assets, in the same order as High, Medium and Low; picking Low is
            // expected to select Assets[2].
            d.Assets = new List<UniversalRenderPipelineAsset> { new UniversalRenderPipelineAsset(), new UniversalRenderPipelineAsset(), new UniversalRenderPipelineAsset() };
            d.Quality = Part<GraphicsQualityUISettings>(c, "Quality");
            d.Quality.RPA = d.Assets;
            d.Quality.dropdown = Dropdown(c, "QualityDropdown", "High", "Medium", "Low");
            d.AntiAliasing = Part<AntiAliasingUISettings>(c, "AntiAliasing");
            // The chained assignment gives the anti-aliasing component and the quality component
            // the same dropdown object, as with the texture dropdown below.
            d.AntiAliasing.dropdown = d.Quality.AntiAliasingDropdown = Dropdown(c, "AntiAliasingDropdown", "8x", "4x", "2x");
            d.Textures = Part<TextureResolutionUISettings>(c, "TextureResolution");
            d.Textures.dropdown = d.Quality.TextureResolutionDropdown = Dropdown(c, "TextureDropdown", "Full", "Half", "Quarter");

            d.Save = Part<SaveSettingsUISettings>(c, "Save");
            d.Save.ResolutionSettings = d.Resolution; d.Save.FullScreenModeSettings = d.FullScreen; d.Save.VSyncSettings = d.VSync;
            d.Save.GraphicsQualitySettings = d.Quality; d.Save.AntiAliasingSettings = d.AntiAliasing; d.Save.TextureResolutionSettings = d.Textures;
            d.Reset = Part<ResetDefaultSettingsUISettings>(c, "Reset");
            d.Reset.ResolutionSettings = d.Resolution; d.Reset.FullScreenModeSettings = d.FullScreen; d.Reset.VSyncSettings = d.VSync;
            d.Reset.GraphicsQualitySetting = d.Quality; d.Reset.AntiAliasingSettings = d.AntiAliasing; d.Reset.TextureResolutionSettings = d.Textures;
            // A scale of zero keeps the save prompt hidden; the close test expects it scaled to
            // one when asking to save.
            d.Reset.MakeSureToSaveSettingsPanel = Part<RectTransform>(c, "MakeSureToSavePanel");
            d.Reset.MakeSureToSaveSettingsPanel.localScale = Vector3.zero;

            d.SaveButton = Part<Button>(c, "SaveButton");
            d.SaveButton.onClick.AddListener(d.Save.SerializeSettings);
            d.ResetButton = Part<Button>(c, "ResetButton");
            d.ResetButton.onClick.AddListener(d.Reset.OnResetSettings);
            d.CloseButton = Part<Button>(c, "CloseButton");
            d.CloseButton.onClick.AddListener(d.Reset.OnCloseSettingsPanel);
            // Canvas groups on the three buttons let the close flow disable all of them while the
            // save prompt is up.
            d.Reset.ButtonsCanvasGroups = new[] { d.SaveButton, d.ResetButton, d.CloseButton }.Select(b => b.gameObject.AddComponent<CanvasGroup>()).ToList();
        });
        // One step runs start-up, which fills the resolution options.
        EngineLoop.Step();
        return d;
    }
}

public class GraphicsSettingsTests : EngineTest
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this clears the static flag before every
    /// test.
    /// </summary>
    public GraphicsSettingsTests() { ResetDefaultSettingsUISettings.SettingsChanged = false; }

    static bool Changed(Action change)
    {
        // Clearing first makes the result true only if the change itself set the flag.
        ResetDefaultSettingsUISettings.SettingsChanged = false;
        change();
        return ResetDefaultSettingsUISettings.SettingsChanged;
    }

    static string SavedFile(string name) { return Path.Combine(Application.persistentDataPath, "ProjectSerialization", name); }
    static SettingsData Read(string name) { return JsonUtility.FromJson<SettingsData>(File.ReadAllText(SavedFile(name))); }

    [Fact]
    public void EachControlAppliesItsSettingAndMarksTheSettingsChanged()
    {
        var d = SettingsDialog.Build();
        var resolution = d.Resolution.dropdown;
        Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080 (Recommended)", "2560x1440" }, resolution.options.Select(o => o.text));
        Assert.Equal("1920x1080 (Recommended)", resolution.captionText.text);
        Assert.False(ResetDefaultSettingsUISettings.SettingsChanged);

        // Each change must set the flag, and index 0 gives 1280x720, index 2 gives Windowed, and
        // turning VSync off gives a vSyncCount of 0.
        Assert.True(Changed(() => resolution.value = 0));
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.True(Changed(() => d.FullScreen.dropdown.value = 2));
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.True(Changed(() => d.VSync.toggle.isOn = false));
        Assert.Equal(0, QualitySettings.vSyncCount);

        // Picking Low also moves the anti-aliasing and texture dropdowns to 2x and Quarter, makes
        // Assets[2] the render pipeline, and sets 2 samples and a mipmap limit of 2.
        Assert.True(Changed(() => d.Quality.dropdown.value = 2));
        Assert.Equal(("Low", "2x", "Quarter"), (d.Quality.dropdown.captionText.text, d.AntiAliasing.dropdown.captionText.text, d.Textures.dropdown.captionText.text));
        Assert.Same(d.Assets[2], QualitySettings.renderPipeline);
        Assert.Equal((2, 2), (d.Assets[2].msaaSampleCount, QualitySettings.globalTextureMipmapLimit));
        // Anti-aliasing index 1 gives 4 samples, and texture index 1 gives a mipmap limit of 1, so
        // Full, Half and Quarter map to limits 0, 1 and 2.
        Assert.True(Changed(() => d.AntiAliasing.dropdown.value = 1));
        Assert.Equal(4, d.Assets[2].msaaSampleCount);
        Assert.True(Changed(() => d.Textures.dropdown.value = 1));
        Assert.Equal(1, QualitySettings.globalTextureMipmapLimit);

        d.VSync.FpsToggle.isOn = true;
        Assert.True(d.FpsCanvas.activeSelf && d.Fps.IsOn);
        d.VSync.FpsToggle.isOn = false;
        Assert.False(d.FpsCanvas.activeSelf || d.Fps.IsOn);
    }

    [Fact]
    public void SaveWritesEverySettingAndTheDefaultsFile()
    {
        var d = SettingsDialog.Build();
        d.Resolution.dropdown.value = 1;
        d.FullScreen.dropdown.value = 2;
        d.VSync.toggle.isOn = false;
        d.Quality.dropdown.value = 1;
        d.AntiAliasing.dropdown.value = 2;
        d.Textures.dropdown.value = 2;
        // Pressing save clears the flag and writes each control's choice; anti-aliasing index 2 is
        // stored as 2 samples, and texture index 2 as 2.
        d.SaveButton.Press();
        Assert.False(ResetDefaultSettingsUISettings.SettingsChanged);
        var saved = Read("ProjectSettingsData.json");
        Assert.Equal(("1600x900", "Windowed", false, "Meduim", 2, 2),
            (saved.Resolution, saved.FullScreenMode, saved.VSync, saved.VisualsQuality, saved.AntiAliasingMSAA, saved.TextureResolution));

        // The defaults file keeps the current resolution, 1600x900, while the other fields get
        // fixed values: FullScreen, VSync on, High, 8 samples and limit 0.
        d.Save.SerializeDefaultSettings();
        var defaults = Read("DefaultProjectSettingsData.json");
        Assert.Equal(("1600x900", "FullScreen", true, "High", 8, 0),
            (defaults.Resolution, defaults.FullScreenMode, defaults.VSync, defaults.VisualsQuality, defaults.AntiAliasingMSAA, defaults.TextureResolution));
    }

    [Fact]
    public void ResetLoadsTheDefaultsIntoEveryControlAndTheSavedSettingsComeBack()
    {
        var d = SettingsDialog.Build();
        // The defaults are written first, while the dialog still shows 1920x1080.
        d.Save.SerializeDefaultSettings();
        d.Resolution.dropdown.value = 0;
        d.FullScreen.dropdown.value = 2;
        d.VSync.toggle.isOn = false;
        d.Quality.dropdown.value = 2;
        d.AntiAliasing.dropdown.value = 1;
        d.Textures.dropdown.value = 1;
        d.SaveButton.Press();

        // Reset loads the defaults into every control and applies them, as Full Screen and
        // FullScreenWindow, VSync count 1, High, 8x, Full and Assets[0]; the flag is set because
        // these differ from the saved file.
        d.ResetButton.Press();
        Assert.Equal(("1920x1080 (Recommended)", 1920, "Full Screen", FullScreenMode.FullScreenWindow, true, 1),
            (d.Resolution.dropdown.captionText.text, Screen.width, d.FullScreen.dropdown.captionText.text, Screen.fullScreenMode, d.VSync.toggle.isOn, QualitySettings.vSyncCount));
        Assert.Equal(("High", "8x", "Full"), (d.Quality.dropdown.captionText.text, d.AntiAliasing.dropdown.captionText.text, d.Textures.dropdown.captionText.text));
        Assert.Same(d.Assets[0], QualitySettings.renderPipeline);
        Assert.Equal((8, 0), (d.Assets[0].msaaSampleCount, QualitySettings.globalTextureMipmapLimit));
        Assert.True(ResetDefaultSettingsUISettings.SettingsChanged);

        // Reloading the saved file brings back 1280x720, Windowed, VSync off, Low, 4x and Half,
        // and clears the flag.
        d.Reset.DeserializeLastSavedSettings();
        Assert.Equal(("1280x720", 1280, "Windowed", FullScreenMode.Windowed, false, 0),
            (d.Resolution.dropdown.captionText.text, Screen.width, d.FullScreen.dropdown.captionText.text, Screen.fullScreenMode, d.VSync.toggle.isOn, QualitySettings.vSyncCount));
        Assert.Equal(("Low", "4x", "Half"), (d.Quality.dropdown.captionText.text, d.AntiAliasing.dropdown.captionText.text, d.Textures.dropdown.captionText.text));
        Assert.Equal((4, 1), (d.Assets[2].msaaSampleCount, QualitySettings.globalTextureMipmapLimit));
        Assert.False(ResetDefaultSettingsUISettings.SettingsChanged);
    }

    /// <summary>
    /// The theory runs once for each shell type, and the other type is built but inactive, so both
    /// of Reset's shell references are filled.
    /// </summary>
    [Theory, InlineData(typeof(MainUIManagerAnimator)), InlineData(typeof(MainUIManagerEnglish))]
    public void CloseAsksToSaveFirstThenReloadsTheSavedSettingsAndClosesTheActiveShellsPanel(Type active)
    {
        var d = SettingsDialog.Build();
        d.SaveButton.Press();
        var shell = ShellTests.OpenShell(active);
        var other = ShellTests.BuildShell(active == typeof(MainUIManagerAnimator) ? typeof(MainUIManagerEnglish) : typeof(MainUIManagerAnimator));
        ((MonoBehaviour)other).gameObject.SetActive(false);
        shell.Temp = d.Reset;
        shell.MakeSureToSaveSettingsPanel = d.Reset.MakeSureToSaveSettingsPanel;
        d.Reset.MainUIManagerAnimatorArabic = active == typeof(MainUIManagerAnimator) ? shell : other;
        d.Reset.MainUIManagerAnimatorEnglish = active == typeof(MainUIManagerEnglish) ? shell : other;
        shell.ToggleGraphicsSettingsPanel();
        // The 1.8 s run gives the panel time to open before the test changes anything.
        EngineLoop.Run(1.8f);

        // An unsaved change followed by Close only raises the save prompt to full scale, makes all
        // three buttons non-interactable and keeps the panel open.
        d.Quality.dropdown.value = 2;
        d.CloseButton.Press();
        EngineLoop.Run(0.5f);
        Assert.Equal(Vector3.one, d.Reset.MakeSureToSaveSettingsPanel.localScale);
        Assert.DoesNotContain(d.Reset.ButtonsCanvasGroups, g => g.interactable);
        Assert.True(shell.GraphicsSettingsCanvas.activeSelf);

        // A second Close discards the change: quality returns to the saved High with Assets[0],
        // the prompt is hidden and both shells' canvases are closed.
        d.CloseButton.Press();
        EngineLoop.Run(1.5f);
        Assert.Equal("High", d.Quality.dropdown.captionText.text);
        Assert.Same(d.Assets[0], QualitySettings.renderPipeline);
        Assert.Equal(Vector3.zero, d.Reset.MakeSureToSaveSettingsPanel.localScale);
        Assert.False(shell.GraphicsSettingsCanvas.activeSelf || other.GraphicsSettingsCanvas.activeSelf);

        // Reopening makes the buttons interactable again and leaves the flag clear.
        shell.ToggleGraphicsSettingsPanel();
        Assert.True(shell.GraphicsSettingsCanvas.activeSelf);
        Assert.All(d.Reset.ButtonsCanvasGroups, g => Assert.True(g.interactable));
        Assert.False(ResetDefaultSettingsUISettings.SettingsChanged);
    }

    [Fact]
    public void TheOtherQualityPickersSetTheQualityLevel()
    {
        TMP_Dropdown dropdown = null;
        EngineLoop.Build(() =>
        {
            var go = new GameObject("GraphicLevel");
            dropdown = go.AddComponent<TMP_Dropdown>();
            dropdown.AddOptions(new List<string> { "High", "Medium", "Low", "Custom" });
            go.AddComponent<GraphiclevelDropdown>();
        });
        EngineLoop.Step();
        var levels = new List<int>();
        // Options 2, 1, 0 and 3 give quality levels 0, 1, 2 and 2: Low, Medium and High map to 0,
        // 1 and 2, and Custom leaves the previous level in place.
        foreach (int entry in new[] { 2, 1, 0, 3 })
        {
            dropdown.value = entry;
            levels.Add(QualitySettings.GetQualityLevel());
        }
        Assert.Equal(new[] { 0, 1, 2, 2 }, levels);
        Make<SettingCanv>().SetQuality(1);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void AMissingFileKeepsTheControlsAndUnknownNamesFallBack()
    {
        var d = SettingsDialog.Build();
        d.Quality.dropdown.value = 2;
        d.FullScreen.dropdown.value = 2;
        // Reset with no defaults file logs a warning ending in the file name and leaves both
        // dropdowns at index 2.
        d.ResetButton.Press();
        Assert.Contains(EngineLoop.Logs, l => l.StartsWith("Warning: JSON file not found") && l.EndsWith("DefaultProjectSettingsData.json"));
        Assert.Equal((2, 2), (d.Quality.dropdown.value, d.FullScreen.dropdown.value));

        // Values that match no option, 800x600, Borderless and Ultra, fall back to 1920x1080
        // (Recommended), Full Screen and High.
        File.WriteAllText(SavedFile("ProjectSettingsData.json"),
            "{\"Resolution\":\"800x600\",\"FullScreenMode\":\"Borderless\",\"VSync\":true,\"VisualsQuality\":\"Ultra\",\"AntiAliasingMSAA\":8,\"TextureResolution\":0}");
        d.Reset.DeserializeLastSavedSettings();
        Assert.Equal(("1920x1080 (Recommended)", "Full Screen", "High"),
            (d.Resolution.dropdown.captionText.text, d.FullScreen.dropdown.captionText.text, d.Quality.dropdown.captionText.text));
    }

    [Fact]
    public void LeavingTheSceneRestoresThePipelineSampleCounts()
    {
        var d = SettingsDialog.Build();
        // Anti-aliasing index 2 sets 2 samples on Assets[0], which is the active quality's asset.
        d.AntiAliasing.dropdown.value = 2;
        Assert.Equal(2, d.Assets[0].msaaSampleCount);
        // Destroying the canvas restores the sample counts 8, 4 and 2 on the three assets.
        UnityEngine.Object.Destroy(d.Canvas);
        Assert.Equal(new[] { 8, 4, 2 }, d.Assets.Select(a => a.msaaSampleCount));
    }
}
