/*
 * Exercises a Wheatstone bridge (metre-bridge) lab scene step by step: BuildLab wires a top-down
 * camera, power supply, resistance box, jockey and galvanometer into one hierarchy, and the
 * helpers replay clicks, drags and knob turns through EngineLoop. The experiment steps must happen
 * in order: open the supply, switch it on, turn the knob into range, return, then set the box and
 * move the jockey. PowerUp and SetResistance follow that order, and each fact checks what
 * ExperimentStepManager and the UI show after each action.
 */
using System.Linq;
using ChartAndGraph;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WheatstoneBridgeTests : EngineTest
{
    /// <summary>
    /// The wire runs along x from -2 to 2, so 100 cm of bridge length spans 4 world units; the
    /// jockey's MinX and MaxX use the same limits.
    /// </summary>
    const float WireStart = -2f, WireEnd = 2f;

    /// <summary>
    /// Scene objects are assigned inside BuildLab and shared by the helpers and assertions within
    /// one fact.
    /// </summary>
    ExperimentStepManager steps;
    Camera camera;
    PowerSupplyScript_LawWeston supply;
    PowerSupplySwitchButton_LawWeston supplySwitch;
    PowerSupplyRadioButton_LawWeston knob;
    Button supplyReturn, boxReturn;
    ResistanceBox_LawWeston box;
    Resistancex1Rotator_LawWeston units, tens;
    ExpManager_LawWeston manager;
    PinScript_LawWeston pin;
    VoltameterArrow_LawWeston galvanometer;

    /// <summary>
    /// Adds an Animation component so the facts can read which clip was last played when the button
    /// is pressed.
    /// </summary>
    static Button ReturnButton(string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = Lab.Child(null, name, false).AddComponent<Button>();
        button.gameObject.AddComponent<Animation>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// With 36 degrees per click, ten clicks make a full turn; the wrap-at-ten fact relies on that.
    /// </summary>
    static Resistancex1Rotator_LawWeston Dial(GameObject boxCamera, bool isX10)
    {
        var dial = Make<Resistancex1Rotator_LawWeston>(isX10 ? "Tens dial" : "Units dial");
        dial.ResistanceBoxCamera = boxCamera;
        dial.RotationIncrement = 36f;
        dial.IsX10 = isX10;
        return dial;
    }

    /// <summary>
    /// EngineLoop.Step after the build runs one frame, so components have initialised before any
    /// fact clicks or drags.
    /// </summary>
    void BuildLab()
    {
        EngineLoop.Build(() =>
        {
            steps = Make<ExperimentStepManager>();
            camera = Make<Camera>("Main Camera");
            camera.tag = "MainCamera";
            // Looking straight down from y = 5, WorldToScreenPoint of a point on the y = 0 plane
            // gives the screen position used for mouse input.
            camera.orthographic = true;
            camera.transform.position = new Vector3(0f, 5f, 0f);
            camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            var supplyCamera = Lab.Child(null, "Power supply camera", false);
            var boxCamera = Lab.Child(null, "Resistance box camera", false);

            supply = Make<PowerSupplyScript_LawWeston>("Power supply");
            supply.gameObject.AddComponent<BoxCollider>();
            supply.transform.position = new Vector3(3f, 0.5f, -3f);
            supplyReturn = ReturnButton("Power supply return", supply.PowerSupplyReturn);
            // The return button starts disabled; the first fact expects it to become interactable
            // only when the knob reaches the voltage range.
            supplyReturn.interactable = false;
            knob = Lab.Child(supply.gameObject, "Knob", true).AddComponent<PowerSupplyRadioButton_LawWeston>();
            var knobCollider = knob.gameObject.AddComponent<BoxCollider>();
            // The knob collider starts disabled and is also handed to the switch and the supply,
            // which share control of it.
            knobCollider.enabled = false;
            knob.PowerSupplyCamera = supplyCamera;
            knob.VoltageMinAngle = 250f; knob.VoltageMaxAngle = 290f;
            knob.RotatorAnimSprite = Lab.Child(null, "Knob arrows", false);
            knob.RotatorAnimSprite.AddComponent<Animator>();
            knob.ReturnButton = supplyReturn;
            supplySwitch = Lab.Child(supply.gameObject, "Switch", true).AddComponent<PowerSupplySwitchButton_LawWeston>();
            supplySwitch.gameObject.AddComponent<BoxCollider>();
            supplySwitch.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
            supplySwitch.PowerSupplyCamera = supplyCamera;
            supplySwitch.RadioButtonCollider = knobCollider;
            supply.PowerSupplyCamera = supplyCamera;
            supply.ResistanceCamera = boxCamera;
            supply.ReturnButton = supplyReturn.gameObject;
            supply.PowerSupplyColliderRadioButton = knobCollider;

            units = Dial(boxCamera, false);
            tens = Dial(boxCamera, true);
            manager = Make<ExpManager_LawWeston>();
            manager.ResistanceDials = new[] { units, tens };
            // With this unknown of 10 and a box of 40, the balance length asserted later is 20,
            // the same as 100·10/(10+40).
            manager.UnknownResistance = 10f;

            box = Make<ResistanceBox_LawWeston>("Resistance box");
            box.ResistanceBoxCamera = boxCamera;
            box.PowerSupplyCamera = supplyCamera;
            box.ExpManager = manager;
            boxReturn = ReturnButton("Resistance box return", box.ResistanceBoxReturnBehaviour);
            box.ResistanceBoxReturnButton = boxReturn.gameObject;
            box.ResistanceValueUI = Lab.Child(null, "Resistance value", true);

            // Gives the jockey a wide, flat surface to rest on along the wire.
            new GameObject("Wire").AddComponent<BoxCollider>().size = new Vector3(10f, 0.1f, 1f);
            pin = Make<PinScript_LawWeston>("Jockey");
            pin.transform.position = new Vector3(WireStart, 0.5f, 0f);
            pin.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 1f, 0.1f);
            pin.MinX = WireStart; pin.MaxX = WireEnd;
            galvanometer = Make<VoltameterArrow_LawWeston>("Galvanometer needle");
            galvanometer.ExpManager = manager;
            galvanometer.PinScript = pin;
            // The galvanometer reads the jockey through PinScript and the bridge values through
            // ExpManager, so both must be set before the scene runs.
            galvanometer.VoltageText = Make<TextMeshProUGUI>("Galvanometer reading");
        });
        EngineLoop.Step();
    }

    void TurnKnob(int frames, float mouseX = -1f)
    {
        // Aims the mouse at a point offset from the knob in world space, then holds the button
        // down for the given number of frames while Mouse X stays at mouseX.
        Input.mousePosition = camera.WorldToScreenPoint(knob.transform.position + new Vector3(-1f, 0f, 1f));
        Input.SetAxis("Mouse X", mouseX);
        EngineLoop.MouseDown(knob.gameObject);
        EngineLoop.Step(frames);
        EngineLoop.MouseUp();
    }

    /// <summary>
    /// After these steps the experiment is at step 2, with the supply view closed.
    /// </summary>
    void PowerUp()
    {
        EngineLoop.Click(supply.gameObject);
        EngineLoop.Click(supplySwitch.gameObject);
        TurnKnob(12);
        supplyReturn.Press();
    }

    /// <summary>
    /// Opening the box first matters, because dial clicks change nothing while the box view is
    /// shut.
    /// </summary>
    void SetResistance(int unitClicks, int tensClicks)
    {
        EngineLoop.Click(box.gameObject);
        for (int i = 0; i < unitClicks; i++) EngineLoop.Click(units.gameObject);
        for (int i = 0; i < tensClicks; i++) EngineLoop.Click(tens.gameObject);
        boxReturn.Press();
    }

    void DragJockeyTo(float cm)
    {
        // Maps centimetres onto the wire: 20 cm gives x = -2 + 0.2·4 = -1.2, and 140 cm gives 3.6,
        // past WireEnd.
        Input.mousePosition = camera.WorldToScreenPoint(new Vector3(WireStart + cm / 100f * (WireEnd - WireStart), 0f, 0f));
        EngineLoop.MouseDown(pin.gameObject);
        EngineLoop.Step();
        EngineLoop.MouseUp();
    }

    [Fact]
    public void ThePowerSupplyOpensSwitchesOnTurnsIntoItsVoltageRangeAndIsLeft()
    {
        BuildLab();
        // Clicking the supply opens its camera and shows its return button.
        EngineLoop.Click(supply.gameObject);
        Assert.True(supply.PowerSupplyCamera.activeSelf && supplyReturn.gameObject.activeSelf);

        EngineLoop.Click(supplySwitch.gameObject);
        Assert.Equal(1, steps.CurrentStep);
        // The switch is built at 30 degrees about x and is expected to end at 330 once switched
        // on, with its collider disabled.
        Assert.Equal(330f, supplySwitch.transform.eulerAngles.x, 2);
        Assert.False(supplySwitch.GetComponent<BoxCollider>().enabled);

        TurnKnob(12);
        Assert.Equal(72f, knob.transform.eulerAngles.z, 1);
        Assert.Equal(2, steps.CurrentStep);
        Assert.True(supplyReturn.interactable);
        Assert.Equal(1, knob.RotatorAnimSprite.GetComponent<Animator>().GetInteger("Go"));
        // Seven more frames of turning carry the knob past the voltage range, so the step falls
        // back to 1 and the return button is disabled again.
        TurnKnob(7);
        Assert.Equal(1, steps.CurrentStep);
        Assert.False(supplyReturn.interactable);
        // One frame turned the other way (Mouse X = 1) brings the knob back into range and
        // restores step 2.
        TurnKnob(1, 1f);
        Assert.Equal(2, steps.CurrentStep);

        supplyReturn.Press();
        Assert.False(supply.PowerSupplyCamera.activeSelf || supply.PowerSupplyColliderRadioButton.enabled);
        Assert.Equal("PowerSupplyBackButton Close_Weston", supplyReturn.GetComponent<Animation>().LastPlayed);
        // After 1.5 seconds the close animation has finished and the button is hidden; clicking
        // the supply again no longer reopens its view.
        EngineLoop.Run(1.5f);
        Assert.False(supplyReturn.gameObject.activeSelf);
        EngineLoop.Click(supply.gameObject);
        Assert.False(supply.PowerSupplyCamera.activeSelf);
    }

    [Fact]
    public void TheResistanceBoxDialsSetTheResistanceAndLeavingItAtStepTwoGoesToStepThree()
    {
        BuildLab();
        PowerUp();
        EngineLoop.Click(box.gameObject);
        Assert.True(box.ResistanceBoxCamera.activeSelf && boxReturn.gameObject.activeSelf);
        Assert.False(box.ResistanceValueUI.activeSelf);
        // Three units and four tens give 43; each units click turns its dial by 36 degrees, so
        // three clicks give the asserted 108.
        for (int i = 0; i < 3; i++) EngineLoop.Click(units.gameObject);
        for (int i = 0; i < 4; i++) EngineLoop.Click(tens.gameObject);
        Assert.Equal(43f, manager.Resistance);
        Assert.Equal(108f, units.transform.eulerAngles.y, 2);

        boxReturn.Press();
        Assert.Equal(3, steps.CurrentStep);
        Assert.False(box.ResistanceBoxCamera.activeSelf);
        // The resistance value display appears only after a one-second wait following the return.
        EngineLoop.Run(1f);
        Assert.True(box.ResistanceValueUI.activeSelf);
        Assert.False(boxReturn.gameObject.activeSelf);
    }

    [Fact]
    public void TheBoxStaysShutBesideThePowerSupplyItsDialsWrapAtTenAndNoResistanceKeepsStepTwo()
    {
        BuildLab();
        EngineLoop.Click(supply.gameObject);
        // While the supply view is open, clicking the box does not open it, and a dial click
        // leaves the resistance at 0.
        EngineLoop.Click(box.gameObject);
        Assert.False(box.ResistanceBoxCamera.activeSelf);
        EngineLoop.Click(units.gameObject);
        Assert.Equal(0f, manager.Resistance);

        EngineLoop.Click(supplySwitch.gameObject);
        TurnKnob(12);
        supplyReturn.Press();
        // Ten units clicks complete a full turn back to 0, and returning with 0 resistance leaves
        // the step at 2 rather than 3.
        SetResistance(10, 0);
        Assert.Equal(0f, manager.Resistance);
        Assert.Equal(2, steps.CurrentStep);
    }

    [Fact]
    public void MovingTheJockeyMovesTheNeedleAndReadsZeroAtTheBalanceLength()
    {
        BuildLab();
        // Before the supply is powered, the galvanometer shows empty text and its needle does not
        // move.
        DragJockeyTo(60f);
        EngineLoop.Step();
        Assert.Equal("", galvanometer.VoltageText.text);
        Assert.True(galvanometer.transform.rotation == Quaternion.identity);
        PowerUp();
        SetResistance(0, 4);
        // Four tens clicks set 40 on the box, which puts the balance length at 20 cm.
        Assert.Equal(20f, manager.L2, 3);

        DragJockeyTo(20f);
        Assert.Equal(20f, pin.Distance, 2);
        // At the balance length of 20 cm the reading is 0.0.
        Assert.Equal("0.0", galvanometer.VoltageText.text);
        DragJockeyTo(10f);
        // Both text and needle catch up within a frame, so the fact steps once before checking the
        // 330-degree needle for 10 cm.
        EngineLoop.Step();
        Assert.Equal("15.0", galvanometer.VoltageText.text);
        Assert.Equal(330f, galvanometer.transform.eulerAngles.z, 1);
        DragJockeyTo(60f);
        // Right after the drag the text still shows the previous 15.0; the needle angle of 30 for
        // 60 cm is checked only after one more frame.
        Assert.Equal("15.0", galvanometer.VoltageText.text);
        EngineLoop.Step();
        Assert.Equal(30f, galvanometer.transform.eulerAngles.z, 1);
        // A drag past the wire end is clamped to 100 cm, which reads 30.0.
        DragJockeyTo(140f);
        Assert.Equal(100f, pin.Distance, 2);
        Assert.Equal("30.0", galvanometer.VoltageText.text);
    }

    [Fact]
    public void TheGraphPlotsSixPointsAndTwoDifferentClicksFillR1R2WithTheirRatios()
    {
        BuildLab();
        GraphChart chart = null;
        WheatStoneBridgeGraphData graph = null;
        EngineLoop.Build(() =>
        {
            chart = Make<GraphChart>("Graph");
            graph = chart.gameObject.AddComponent<WheatStoneBridgeGraphData>();
            graph.chart = chart;
            graph.UpR1 = Make<TextMeshProUGUI>("R1"); graph.UpR2 = Make<TextMeshProUGUI>("R2");
            graph.DownDeltaL1 = Make<TextMeshProUGUI>("L1"); graph.DownDeltaL2 = Make<TextMeshProUGUI>("L2");
            graph.ResultUI = Lab.Child(null, "Result", false);
            graph.ExpManager = manager;
            chart.PointClicked.AddListener(graph.OnItemClick);
            // Six rows with Rs of 10 to 60 and L1/L2 of 1.00 to 6.00; each point is expected to
            // plot the ratio against Rs.
            manager.SortedTableData = Enumerable.Range(1, 6).Select(i =>
            {
                var row = new LawWestonTableData { Rs = Make<TextMeshProUGUI>("Rs" + i), L1divL2 = Make<TextMeshProUGUI>("L1/L2 " + i) };
                row.Rs.text = (10 * i).ToString();
                row.L1divL2.text = i.ToString("N2");
                return row;
            }).ToList();
        });
        graph.R1 = 10; graph.R2 = 20; graph.R3 = 30; graph.R4 = 40; graph.R5 = 50; graph.R6 = 60;
        graph.L1 = 1; graph.L2 = 2; graph.L3 = 3; graph.L4 = 4; graph.L5 = 5; graph.L6 = 6;

        // Calling this twice still leaves exactly six points, so repeat calls do not add the rows
        // again.
        graph.AddDataToTable();
        graph.AddDataToTable();
        var points = chart.DataSource.GetCategory("Resistance").Points;
        Assert.Equal(Enumerable.Range(1, 6).Select(i => new DoubleVector2(i, 10 * i)), points);

        // Clicking the same point twice does not show the result.
        chart.ClickPoint("Resistance", 1);
        chart.ClickPoint("Resistance", 1);
        Assert.False(graph.ResultUI.activeSelf);
        // After these four clicks, R1 and R2 hold the values of points 1 and 4 (20 and 50) with
        // their ratios 2.00 and 5.00, and the result panel is shown.
        chart.ClickPoint("Resistance", 4);
        chart.ClickPoint("Resistance", 0);
        Assert.Equal(new[] { "20", "50", "2.00", "5.00" }, new[] { graph.UpR1.text, graph.UpR2.text, graph.DownDeltaL1.text, graph.DownDeltaL2.text });
        Assert.True(graph.ResultUI.activeSelf);
    }
}
