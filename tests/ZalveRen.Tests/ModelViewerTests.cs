/*
 * Builds a model viewer in code and checks how the orbit camera, the model swapper, the number
 * tips and the return button interact. BuildViewer creates a camera, a stand with three models,
 * each with two tips and a dot, two arrow buttons and a return button. It stores them in fields
 * that the helpers Drag, ShownModel, LitDot and CameraAt read. The tests press buttons, hold mouse
 * input for some frames and run game time, then check positions, active flags and button
 * interactability.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ModelViewerTests : EngineTest
{
    static readonly Vector3 CameraStart = new Vector3(0f, 1f, -5f);
    static readonly Color On = Color.white, Off = Color.gray;

    OrbitCameraControls orbit;
    ModelSwapperScript swapper;
    Button right, left, returnButton;
    NumberTipReturnButtonScript returner;
    /// <summary>
    /// Holds every tip that Tip creates. The same list is handed to the return button script, so
    /// that script sees all six tips.
    /// </summary>
    readonly List<NumberTipAnimatorScript> tips = new List<NumberTipAnimatorScript>();

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    static RectTransform Rect(GameObject parent, string name, float x, float y)
    {
        var rt = Child<RectTransform>(parent, name);
        rt.anchoredPosition3D = new Vector3(x, y, 0f);
        return rt;
    }

    /// <summary>
    /// Lays out a tip with its parts at resting positions: Line at x 83, InfoBox at 322, Text at y
    /// -237. The tests expect the tip to move these elsewhere on start and back here once opened.
    /// The close-up camera and SecondNumber start inactive, and pressing MainNumber calls
    /// ShowNumberTip.
    /// </summary>
    NumberTipAnimatorScript Tip(GameObject model, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(model.transform, false);
        go.AddComponent<RectTransform>();
        var tip = go.AddComponent<NumberTipAnimatorScript>();
        tip.Cam = new GameObject(name + " close-up camera");
        tip.Cam.SetActive(false);
        var main = Child<Button>(go, "MainNumber");
        main.onClick.AddListener(tip.ShowNumberTip);
        tip.MainNumber = main.gameObject;
        tip.SecondNumber = Child<RectTransform>(go, "SecondNumber").gameObject;
        tip.SecondNumber.SetActive(false);
        tip.Line = Rect(go, "Line", 83f, 0f);
        tip.InfoBox = Rect(go, "InfoBox", 322f, 0f);
        tip.InfoBoxLine = Rect(go, "InfoBoxLine", -277f, 0f);
        tip.HeaderText = Rect(go, "HeaderText", 283f, 0f);
        tip.TitleBackground = Rect(go, "TitleBackground", 100f, 0f);
        tip.TitleBackground.sizeDelta = new Vector2(200f, 40f);
        tip.Text = Rect(go, "Text", 0f, -237f);
        tips.Add(tip);
        return tip;
    }

    void BuildViewer()
    {
        // This flag is static and would otherwise carry an open tip over from an earlier test.
        NumberTipReturnButtonScript.IsNumerCurrentlyShowed = false;
        EngineLoop.Build(() =>
        {
            var cam = new GameObject("Virtual Camera") { tag = "VirtualCamera" };
            cam.transform.position = CameraStart;
            orbit = cam.AddComponent<OrbitCameraControls>();

            var stand = new GameObject("Stand");
            orbit.Target = stand.transform;
            swapper = stand.AddComponent<ModelSwapperScript>();
            swapper.ActivatedDotColor = On;
            swapper.DeactivatedDotColor = Off;
            swapper.CameraControls = orbit;
            swapper.Models = new List<_ModelWithNumberTips>();
            swapper.Dots = new List<Image>();
            for (int i = 0; i < 3; i++)
            {
                var model = new GameObject("Model " + i);
                model.transform.SetParent(stand.transform, false);
                var modelTips = new List<GameObject> { Tip(model, "Tip " + i + "a").gameObject, Tip(model, "Tip " + i + "b").gameObject };
                // Only model 0 starts active and only dot 0 starts lit, matching ShownModel and
                // LitDot returning 0 before any swap.
                model.SetActive(i == 0);
                swapper.Models.Add(new _ModelWithNumberTips { Model = model, NumberTips = modelTips });
                var dot = Child<Image>(stand, "Dot " + i);
                dot.color = i == 0 ? On : Off;
                swapper.Dots.Add(dot);
            }
            right = Child<Button>(stand, "Right arrow");
            right.onClick.AddListener(swapper.SetDoSwapRight);
            left = Child<Button>(stand, "Left arrow");
            left.onClick.AddListener(swapper.SetDoSwapLeft);
            swapper.RightSwapArrowButton = right;
            swapper.LeftSwapArrowButton = left;

            returnButton = Child<Button>(stand, "Return");
            returnButton.gameObject.AddComponent<RectTransform>().anchoredPosition3D = new Vector3(-50f, 0f, 0f);
            returner = returnButton.gameObject.AddComponent<NumberTipReturnButtonScript>();
            returner.CameraControls = orbit;
            returner.ModelSwapper = swapper;
            returner.NumberTips = tips;
            returnButton.onClick.AddListener(returner.OnReturnPressed);
        });
        EngineLoop.Step();
    }

    /// <summary>
    /// Holds the left button and the horizontal mouse axis for the given frames, then clears both
    /// and steps one more frame so the release is seen.
    /// </summary>
    void Drag(float mouseX, int frames)
    {
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse X", mouseX);
        EngineLoop.Step(frames);
        Input.SetMouseButton(0, false);
        Input.SetAxis("Mouse X", 0f);
        EngineLoop.Step();
    }

    /// <summary>
    /// FindIndex returns -1 when no model is active. LitDot compares colours exactly, so a dot
    /// counts only if it is set to On itself.
    /// </summary>
    int ShownModel() { return swapper.Models.FindIndex(m => m.Model.activeSelf); }
    int LitDot() { return swapper.Dots.FindIndex(d => d.color == On); }
    Vector3 CameraAt() { return orbit.transform.position; }

    [Fact]
    public void ArrowsResetTheViewThenSlideTheNextModelInWithItsDotAndTipsAndWrap()
    {
        BuildViewer();
        // Five units of Mouse X over 10 frames must move the camera more than one unit from its
        // start, so the following swap has a view to reset.
        Drag(5f, 10);
        Assert.True(Vector3.Distance(CameraStart, CameraAt()) > 1f);

        // Pressing an arrow away from the start view first resets the camera. The next model stays
        // hidden until the reset ends, which RunUntil allows up to 100 frames for, and the camera
        // must then be back within 0.001.
        right.Press();
        EngineLoop.Step(2);
        Assert.True(orbit.GetISCurrentlyReset());
        Assert.False(swapper.Models[1].Model.activeSelf);
        Assert.True(EngineLoop.RunUntil(() => !orbit.GetISCurrentlyReset(), 100));
        Assert.True(Vector3.Distance(CameraStart, CameraAt()) < 0.001f);

        EngineLoop.Step();
        var oldModel = swapper.Models[0].Model.transform;
        var newModel = swapper.Models[1].Model.transform;
        Assert.True(newModel.gameObject.activeSelf);
        // The incoming model appears at local x 7 with both arrows disabled and the old tips
        // hidden. Dragging during the slide must not move the camera. After 0.5 s the old model
        // sits at -7, and after another 0.6 s the new one is at 0 with its dot lit, its tips shown
        // and the arrows enabled again.
        Assert.Equal(7f, newModel.localPosition.x, 3);
        Assert.False(right.interactable || left.interactable);
        Assert.All(swapper.Models[0].NumberTips, t => Assert.False(t.activeSelf));
        Drag(5f, 5);
        Assert.True(Vector3.Distance(CameraStart, CameraAt()) < 0.001f);
        EngineLoop.Run(0.5f);
        Assert.Equal(-7f, oldModel.localPosition.x, 3);

        EngineLoop.Run(0.6f);
        Assert.Equal(0f, newModel.localPosition.x, 3);
        Assert.Equal(1, ShownModel());
        Assert.Equal(1, LitDot());
        Assert.All(swapper.Models[1].NumberTips, t => Assert.True(t.activeSelf));
        Assert.True(right.interactable && left.interactable);

        // Right from 1 gives 2, right from 2 wraps to 0, and left from 0 wraps to 2. The camera is
        // already at the start here, so 1.2 s covers each slide and exactly one model must remain
        // active.
        foreach (var (arrow, shown) in new[] { (right, 2), (right, 0), (left, 2) })
        {
            arrow.Press();
            EngineLoop.Run(1.2f);
            Assert.Equal(shown, ShownModel());
            Assert.Equal(shown, LitDot());
            Assert.Single(swapper.Models.Where(m => m.Model.activeSelf));
        }
    }

    [Fact]
    public void ANumberTipStopsTheCameraSlidesInAndTheReturnButtonClosesIt()
    {
        BuildViewer();
        var tip = tips[0];
        // Before any tip is opened, the start code must have moved Line from 83 to 37 and Text
        // from -237 to -570.
        Assert.Equal(37f, tip.Line.anchoredPosition3D.x, 3);
        Assert.Equal(-570f, tip.Text.anchoredPosition3D.y, 3);

        // Opening a tip disables the orbit camera and both arrows, turns on its close-up camera
        // and swaps MainNumber for SecondNumber. The drag that follows must leave the camera
        // exactly at its start.
        tip.MainNumber.GetComponent<Button>().Press();
        EngineLoop.Step();
        Assert.False(orbit.enabled);
        Assert.True(tip.Cam.activeSelf);
        Assert.True(tip.SecondNumber.activeSelf && !tip.MainNumber.activeSelf);
        Assert.False(right.interactable || left.interactable);
        Drag(5f, 5);
        Assert.Equal(CameraStart, CameraAt());

        // After 4.3 s the parts must be back at the layout Tip gave them, with Line sized 213 by
        // 5. After 0.8 s more, the return button must have slid from -50 to about 20.23.
        EngineLoop.Run(4.3f);
        Assert.Equal(83f, tip.Line.anchoredPosition3D.x, 3);
        Assert.Equal(new Vector2(213f, 5f), tip.Line.sizeDelta);
        Assert.Equal(322f, tip.InfoBox.anchoredPosition3D.x, 3);
        Assert.Equal(100f, tip.TitleBackground.anchoredPosition3D.x, 3);
        Assert.Equal(-237f, tip.Text.anchoredPosition3D.y, 3);
        EngineLoop.Run(0.8f);
        Assert.Equal(20.22871f, returnButton.transform.localPosition.x, 3);

        // The return button needs 0.8 s to restore the tip's start layout and its own x of -50 and
        // to re-enable the orbit camera and arrows. The drag then moves the camera again.
        returnButton.Press();
        EngineLoop.Run(0.8f);
        Assert.False(tip.Cam.activeSelf);
        Assert.True(tip.MainNumber.activeSelf && !tip.SecondNumber.activeSelf);
        Assert.Equal(37f, tip.Line.anchoredPosition3D.x, 3);
        Assert.Equal(-50f, returnButton.transform.localPosition.x, 3);
        Assert.True(orbit.enabled && right.interactable && left.interactable);
        Drag(5f, 5);
        Assert.NotEqual(CameraStart, CameraAt());
    }

    [Fact]
    public void OnlyOneNumberTipOpensAtATimeAndASwapFromTheStartViewDoesNotWait()
    {
        BuildViewer();
        tips[0].MainNumber.GetComponent<Button>().Press();
        EngineLoop.Step();
        // A second tip pressed while the first is open must be ignored: its Showed flag and camera
        // stay off while the first camera stays on.
        tips[1].MainNumber.GetComponent<Button>().Press();
        EngineLoop.Run(0.5f);
        Assert.True(tips[0].Cam.activeSelf);
        Assert.False(tips[1].Showed || tips[1].Cam.activeSelf);
        EngineLoop.Run(5f);
        returnButton.Press();
        EngineLoop.Step();

        tips[1].MainNumber.GetComponent<Button>().Press();
        EngineLoop.Step();
        Assert.True(tips[1].Cam.activeSelf);
        Assert.False(tips[0].Cam.activeSelf);
        EngineLoop.Run(5f);
        returnButton.Press();
        EngineLoop.Step();

        // After both tips have closed, the camera never left its start, so a right press must skip
        // the reset and show model 1 after one frame.
        right.Press();
        EngineLoop.Step();
        Assert.False(orbit.GetISCurrentlyReset());
        Assert.True(swapper.Models[1].Model.activeSelf);
    }
}
