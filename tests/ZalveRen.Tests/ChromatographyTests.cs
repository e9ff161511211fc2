/*
 * Drives the chromatography lab scene through its stepped procedure and checks what each stage
 * leaves visible. Build creates the objects the scene scripts reach for, wires the references
 * between them, starts the step manager at a chosen step and runs one frame. Each test then
 * collides tools with targets and sends the scripts' animation-event messages by hand. It advances
 * time with Run and reads active objects, played clip names, panel states and the current step.
 * The Run durations set how long each step's timed work gets before the assertions look.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Bench;
using static UnityEngine.EngineLoop;

public class ChromatographyTests : EngineTest
{
    /// <summary>
    /// Build fills these fields and the tests read them, so every test must call Build before
    /// touching any of them.
    /// </summary>
    ExperimentStepManager steps;
    GameObject burette, beaker, hexaneBottle, reference;
    SandPlateScript sand; WaterBeakerScript hexane; SilicBeakerScript silica; DropperScript dropper; ValveScript valve;
    CottonScript cotton; BuretteScript column; TestTubeScript[] tubes; PaperStripScript strip; WaterBottelScript waterBottle;
    ExperimentLanguageManager language; MainUIManagerAnimator arabicShell; MainUIManagerEnglish englishShell;
    ChromatographyUIStepColorGrade labels; StepsAnimationControlChroma panel;

    /// <summary>The chromatography scene, its objects set as the scene sets them.</summary>
    void Build(int step)
    {
        EngineLoop.Build(() =>
        {
            Lab.MainCamera(new Vector3(0f, 0f, -10f));
            // The starting step lets a test begin part-way through the procedure. The later tests
            // start at steps 12, 1, 0 and 6 instead of repeating the earlier steps.
            steps = Lab.StepManager(step);
            language = Make<ExperimentLanguageManager>();
            // English is chosen here. That is why the tests expect the English label and the
            // English shell's reset button to change while the Arabic ones stay untouched.
            language.CurrentLanguage = LanguageType.English;
            // Only the shells' reset buttons are read here (the intro is the shell's own test): they stay disabled.
            (arabicShell = Make<MainUIManagerAnimator>()).enabled = false;
            (englishShell = Make<MainUIManagerEnglish>()).enabled = false;
            burette = Thing("Burette", "Burette");
            burette.AddComponent<Animation>();
            column = burette.AddComponent<BuretteScript>();
            column.MainLiquid = Thing("MainLiquid");
            beaker = Thing("Beaker", "Beaker");
            hexaneBottle = Thing("HexaneBottle", "Hexane");
            reference = Thing("TubeReference", "Reference");
            Thing("HexaneCap").AddComponent<TakeOff>();
            sand = Tool<SandPlateScript>("SandPlate");
            silica = Tool<SilicBeakerScript>("SilicBeaker", "SilicBeaker");
            hexane = Tool<WaterBeakerScript>("HexaneBeaker");
            // The hexane beaker is handed the silica beaker and its mouse target. The first test
            // relies on these when it drags hexane onto the silica.
            hexane.SilicBeaker = silica.gameObject;
            hexane.SilicBeakerMT = silica.GetComponent<MouseTarget2D>();
            dropper = Tool<DropperScript>("Dropper");
            valve = Thing("Valve").AddComponent<ValveScript>();
            valve.gameObject.AddComponent<Animation>();
            column.ValveObject = valve.gameObject;
            cotton = Tool<CottonScript>("Cotton");
            // This order fixes the tube indices: 0 right, 1 middle, 2 left. The valve test fills
            // them in that order.
            tubes = new[] { "TestTubeRight", "TestTubeMiddle", "TestTubLeft" }.Select(n => Tool<TestTubeScript>(n)).ToArray();
            column.TestTubeRight = tubes[0]; column.TestTubeMiddle = tubes[1]; column.TestTubeLeft = tubes[2];
            column.TestTubeRightObject = tubes[0].gameObject; column.TestTubeMiddleObject = tubes[1].gameObject; column.TestTubeLeftObject = tubes[2].gameObject;
            labels = Make<ChromatographyUIStepColorGrade>();
            strip = Tool<PaperStripScript>("PaperStrip");
            strip.Line = Thing("StripLine");
            strip.Line.AddComponent<Image>();
            // Four colour images, one per band the strip test expects, checked as red, green, blue
            // and cyan in this order.
            strip.ColorObjects = Enumerable.Range(0, 4).Select(i => new GameObject("Color" + i, typeof(Image))).ToArray();
            strip.NextStepButton = new GameObject("NextStepMessage", typeof(Animator));
            Tool<MarkerScript>("YellowMarker", "YellowMarker");
            panel = Make<StepsAnimationControlChroma>();
            waterBottle = Tool<WaterBottelScript>("WaterBottle");
            FillFields();
        });
        // One frame runs after building, before any test acts on the scene.
        Step();
    }

    /// <summary>
    /// Returns the name of the last clip on the component's Animation. The tests assert null when
    /// nothing should have played.
    /// </summary>
    static string Played(Component c) { return c.GetComponent<Animation>().LastPlayed; }

    [Fact]
    public void ColumnIsPackedStepByStepWithItsLabelsAndTheDropperStartsTheBands()
    {
        // Starts at step 5 and walks through cotton, bottom sand, hexane into silica, silica into
        // the column, top sand and the dropper, ending at step 12.
        Build(5);
        Collide(cotton.gameObject, burette);
        Run(2.1f);
        Assert.True(cotton.CottonPart.activeSelf && panel.Check1.activeSelf);
        // Called directly; only the English label plays its clip because the language is English.
        labels.ChangeColorStepCotton();
        Assert.Equal("StepColorGradeAnim", labels.English_PlaceCottonStep.LastPlayed);
        Assert.Null(labels.Arabic_PlaceCottonStep.LastPlayed);

        Collide(sand.gameObject, burette);
        Assert.Equal("SandPlateBurette Anim", Played(sand));
        // Sent by hand in place of the clip's animation event; the 4.6 s wait that follows counts
        // from here.
        sand.SendMessage("DropSandBehviour");
        Run(4.6f);
        Assert.True(sand.BuretteSandPartBottom.activeSelf && panel.Check2.activeSelf);

        MouseDown(hexane.gameObject);
        Collide(hexane.gameObject, silica.gameObject);
        MouseUp();
        hexane.SendMessage("DropWaterBehviour");
        Run(9.1f);
        Assert.True(hexane.SilicBeakerLiquid.activeSelf);
        Assert.Equal("SilicBeakerMix Anim", Played(silica));

        Collide(silica.gameObject, burette);
        Run(7.1f);
        Assert.True(silica.BuretteLiquid.activeSelf && panel.Check3.activeSelf);

        // The same sand plate a second time. This time the top sand part and Check4 are expected,
        // so the step in progress decides which layer the sand makes.
        Collide(sand.gameObject, burette);
        sand.SendMessage("DropSandBehviour");
        Run(3.6f);
        Assert.True(sand.BuretteSandPartTop.activeSelf && panel.Check4.activeSelf);
        Assert.Equal("ThreeToFour", panel.anim.CurrentState);

        // The cap is clicked before the dropper reaches the bottle. The last test leaves the cap
        // on and expects the dropper to do nothing.
        Click(dropper.Hexane_CAP.gameObject);
        Collide(dropper.gameObject, hexaneBottle);
        Run(3.1f);
        Collide(dropper.gameObject, burette);
        Run(2.1f);
        Assert.True(dropper.HexaneLiquid_PS.isPlaying && dropper.BuretteLiquidPart.activeSelf);
        Run(5f);
        Assert.True(dropper.StartLiquidFusion);
        // The dropper stage ends the sequence at step 12, the step the valve test starts from.
        Assert.Equal(12, steps.CurrentStep);
        Assert.Equal("FourToFive", panel.anim.CurrentState);
    }

    [Fact]
    public void EachTubeFillsInTurnThroughTheValveAndTheLastShowsTheResetButton()
    {
        // Starts at step 12 and sets StartLiquidFusion directly, the flag the first test ends
        // with. The frame that follows lets the column see it.
        Build(12);
        dropper.StartLiquidFusion = true;
        Step();
        MouseOver(valve.gameObject);
        var liquids = new[] { column.TestTubeRightLiquid, column.TestTubeMiddleLiquid, column.TestTubeLeftLiquid };
        // For each tube i, the column shows clip Fusion i+1 with its main liquid hidden. The valve
        // will not open until the tube sits at the reference. Opening it then fills that tube, and
        // closing it ends step 13+i. For example, the middle tube (i = 1) ends step 14.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("Fusion" + (i + 1), Played(column));
            Assert.False(column.MainLiquid.activeSelf);
            // Clicked before the tube is placed, so the valve must stay shut.
            Click(valve.gameObject);
            Assert.False(valve.Opened);
            Run(5f);

            Collide(tubes[i].gameObject, reference);
            Run(2.2f);
            Click(valve.gameObject);
            Assert.True(valve.Opened && valve.FusedLiquid_PS.isPlaying);
            Run(2.1f);
            Assert.True(liquids[i].activeSelf && column.BuretteCamera.activeSelf);
            Run(3f);
            Assert.Equal(13 + i, steps.CurrentStep);
            Assert.Equal("valveClose", Played(valve));
            Assert.False(valve.Opened);
            // Only the last tube (i = 2) shows the English shell's reset button.
            Assert.Equal(i == 2, englishShell.ResetButtonCanvas.activeSelf);
        }
        // After the third tube the close-up camera is off again, and the Arabic shell's reset
        // button never showed.
        Assert.False(column.BuretteCamera.activeSelf || arabicShell.ResetButtonCanvas.activeSelf);
    }

    [Fact]
    public void MarkerColoursTheStripLineAndTheBeakerSeparatesThatMarkersColours()
    {
        // Starts at step 1. The marker is found by its tag and drawn onto the strip, which turns
        // the strip's line image yellow.
        Build(1);
        var marker = GameObject.FindGameObjectWithTag("YellowMarker");
        Collide(marker, strip.gameObject);
        Assert.Equal(Color.yellow, strip.Line.GetComponent<Image>().color);
        Assert.Equal("YellowMarker Anim", Played(marker.transform));
        Run(16.1f);
        // Dipping the strip into the beaker replaces the marked line with the four coloured bands.
        Collide(strip.gameObject, beaker);
        Run(3.1f);
        Assert.True(strip.ColorGradingObject.activeSelf && !strip.Line.activeSelf);
        Assert.Equal(new[] { Color.red, Color.green, Color.blue, Color.cyan }, strip.ColorObjects.Select(o => o.GetComponent<Image>().color));
        // Step 3 is reached within 10 s of the bands showing, and the next-step message drops 2 s
        // after that.
        Run(10f);
        Assert.Equal(3, steps.CurrentStep);
        Run(2f);
        Assert.True(strip.NextStepButton.GetComponent<Animator>().GetBool("DropMessage"));
    }

    [Fact]
    public void WaterBottleFillsTheBeakerAndTheMarkerShowsItsLine()
    {
        // Starts at step 0. The bottle's clip plays first; its OnWaterDrop event, sent by hand,
        // starts the pour, and 6.1 s later step 1 has begun.
        Build(0);
        Collide(waterBottle.gameObject, beaker);
        Assert.Equal("WaterBeaker Anim", Played(waterBottle));
        waterBottle.SendMessage("OnWaterDrop");
        Assert.True(waterBottle.Water_PS.isPlaying && waterBottle.BeakerLiquid.activeSelf);
        Run(6.1f);
        Assert.Equal(1, steps.CurrentStep);

        var marker = Object.FindObjectOfType<MarkerScript>();
        // The marker's line-draw event, sent by hand, shows the marker's own line.
        marker.SendMessage("OnLineDrawEvent");
        Assert.True(marker.Line.activeSelf);
    }

    [Fact]
    public void ToolsAtTheWrongStepDuringARunningStepOrWithTheCapOnChangeNothing()
    {
        // Starts at step 6 to check refusals. The silica arrives at the wrong step. The repeated
        // sand contact comes while the first sand clip is under way, so only one clip is recorded.
        Build(6);
        Collide(silica.gameObject, burette);
        Collide(sand.gameObject, burette);
        Collide(sand.gameObject, burette);
        Assert.Single(sand.GetComponent<Animation>().Played);
        Assert.Null(Played(silica));
        // EndStep moves the step manager ahead before each remaining contact; neither the hexane
        // nor the dropper contact may play a clip.
        steps.EndStep(7);
        Collide(hexane.gameObject, silica.gameObject);
        steps.EndStep(10);
        // The hexane cap was never clicked here, unlike in the first test.
        Collide(dropper.gameObject, hexaneBottle);
        Run(3.1f);
        // The null-coalescing operator makes this null only when both tools played nothing.
        Assert.Null(Played(hexane) ?? Played(dropper));
        // The step stays where the last EndStep left it.
        Assert.Equal(10, steps.CurrentStep);
    }
}
