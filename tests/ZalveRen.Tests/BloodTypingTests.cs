/*
 * Builds the blood typing bench entirely in code and drives it with EngineLoop clicks, collisions
 * and timed runs, checking the clips played, the step counter and the dish, label and table
 * states. BuildScene wires eight sample tubes, three dishes and a bin, a pipette, three antiserum
 * droppers, a lancet pen and a microscope to one ExpManagerScript_BloodTestNew, which the pipette
 * and microscope are also linked back to. Tests follow the experiment's order: raise a tube, draw
 * it with the pipette, fill the right, middle and left dishes, discard the pipette, add one
 * antiserum per dish, then wait for the result. Static state of the tube, pen and dropper scripts
 * is cleared before each test.
 */
using System.Collections.Generic;
using System.Linq;
using Michsky.MUIP;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BloodTypingTests : EngineTest
{
    ExperimentStepManager steps;
    BloodSamplesManagerScript tubes;
    GameObject right, middle, left, bin, rightBlood, middleBlood, leftBlood;
    PipetteScript_BloodTest pipette;
    PenScript_BloodTest pen;
    ExpManagerScript_BloodTestNew exp;
    DropperScript_BloodTest yellow, blue, white;
    MicroScopeScript_BloodTest microscope;
    Animator tooltip;
    /// <summary>
    /// Result table rows and their tooltips, keyed by sample type; BuildScene fills both while it
    /// assigns the same objects to the manager, so tests can find the row or tooltip of one type
    /// without knowing the manager's field names.
    /// </summary>
    readonly Dictionary<BloodSampleType, GameObject> rows = new Dictionary<BloodSampleType, GameObject>();
    readonly Dictionary<BloodSampleType, TooltipObject> tips = new Dictionary<BloodSampleType, TooltipObject>();

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test; these fields are
    /// static and would otherwise carry a raised tube, a used lancet or used antisera over from an
    /// earlier test.
    /// </summary>
    public BloodTypingTests()
    {
        ChooseBloodSampleScript.CanInteract = true;
        ChooseBloodSampleScript.SampleTypeUp = ChooseBloodSampleScript.SampleTypePressed = BloodSampleType.None;
        PenScript_BloodTest.UseHisBlood = PenScript_BloodTest.once = false;
        DropperScript_BloodTest.UsedTypes.Clear();
    }

    /// <summary>
    /// Dish blood carries MakeBloodDryNew because the result checks read its bloodDryAmount to tell
    /// which dishes clumped.
    /// </summary>
    GameObject Blood(string name) { return Lab.Off(name, typeof(MakeBloodDryNew)); }

    /// <summary>
    /// All three particle fields point at one object, so whichever colour the dropper plays, a test
    /// can read it through Yellow_PS; the level columns come from the manager so dropper and
    /// manager share one object.
    /// </summary>
    DropperScript_BloodTest Dropper(BloodAntiChemical type)
    {
        var d = Lab.Thing(type + " Dropper").AddComponent<DropperScript_BloodTest>();
        d.gameObject.AddComponent<Animation>();
        d.Type = type;
        d.ExpManag = exp;
        d.Yellow_PS = d.Blue_PS = d.White_PS = new GameObject("Drops", typeof(ParticleSystem));
        d.Yellow_LC = exp.Yellow_LC; d.Blue_LC = exp.Blue_LC; d.White_LC = exp.White_LC;
        return d;
    }

    /// <summary>
    /// tooltipRect is the Tooltip's first child, Tooltip Rect, so this must run after BuildScene
    /// has made that hierarchy; Show starts false, and the 0.5 s delay is what the tooltip test
    /// times against (nothing at 0.4 s, "In" at 0.6 s).
    /// </summary>
    TooltipObject Tip(string name)
    {
        var tip = new GameObject(name).AddComponent<TooltipObject>();
        tip.tooltipRect = tooltip.transform.GetChild(0).gameObject;
        tip.delay = 0.5f;
        tip.Show = false;
        return tip;
    }

    /// <summary>
    /// Every object is made inside EngineLoop.Build, and one EngineLoop.Step runs before any test
    /// action.
    /// </summary>
    void BuildScene()
    {
        EngineLoop.Build(() =>
        {
            // The step counter starts at 0; the tests read it after each stage (1 with a tube
            // raised, 6 once all three dishes hold blood).
            steps = Lab.StepManager(0);
            tubes = new GameObject("Blood Samples").AddComponent<BloodSamplesManagerScript>();
            tubes.BloodSamples = new List<GameObject>();
            // Tube i gets the sample type FromIndexToSampleType(i) and is added at list index i,
            // so Tube below can go back with FromSampleTypeToIndex; the list order must stay by
            // index.
            for (int i = 0; i < 8; i++)
            {
                var tube = Lab.Thing("Tube " + i, "BloodSample").AddComponent<ChooseBloodSampleScript>();
                tube.gameObject.AddComponent<Animation>();
                tube.SampleType = tubes.FromIndexToSampleType(i);
                tube.BloodSamplesManagerScript = tubes;
                tubes.BloodSamples.Add(tube.gameObject);
            }
            // The dishes and the bin differ only in name and tag; the tests use them as collision
            // partners for the pipette and the droppers.
            right = Lab.Thing("Right Dish", "RightPlate");
            middle = Lab.Thing("Middle Dish", "MiddlePlate");
            left = Lab.Thing("Left Dish", "LeftPlate");
            bin = Lab.Thing("Bin", "trash");

            // TooltipManager sits on the canvas above the Tooltip animator; the tooltip test looks
            // it up with GetComponentInParent and expects its contentLE to be the LayoutElement
            // made under Tooltip Rect.
            var canvas = new GameObject("Canvas", typeof(TooltipManager));
            tooltip = new GameObject("Tooltip", typeof(Animator)).GetComponent<Animator>();
            tooltip.transform.SetParent(canvas.transform);
            var rect = new GameObject("Tooltip Rect");
            rect.transform.SetParent(tooltip.transform);
            new GameObject("Content", typeof(LayoutElement)).transform.SetParent(rect.transform);
            new GameObject("Description", typeof(RectTransform), typeof(TextMeshProUGUI)).transform.SetParent(rect.transform);

            exp = new GameObject("Exp Manager").AddComponent<ExpManagerScript_BloodTestNew>();
            // The same three blood objects go to the pipette below, so manager and pipette act on
            // the same dishes.
            exp.RightPlateSample = rightBlood = Blood("Right Blood");
            exp.MiddlePlateSample = middleBlood = Blood("Middle Blood");
            exp.LeftPlateSample = leftBlood = Blood("Left Blood");
            exp.Yellow_LC = exp.Blue_LC = exp.White_LC = new GameObject("Columns", typeof(Animation));
            exp.EffectsCamera = Lab.Off("Effects Camera");
            exp.ResetButton = Lab.Off("Reset");
            exp.PauseButton = Lab.Off("Pause", typeof(Animator));
            exp.SampleManager = tubes;
            // Member names are built from strings, e.g. "Left" + "DishUILableText", so they must
            // match the manager's members exactly.
            foreach (var side in new[] { "Left", "Middle", "Right" })
            {
                Lab.Set(exp, side + "DishUILable", Lab.Off(side + " Label"));
                Lab.Set(exp, side + "DishUILableText", new GameObject(side + " Text").AddComponent<TextMeshProUGUI>());
            }
            foreach (var t in new[] { "APlus", "AMinus", "BPlus", "BMinus", "ABPlus", "ABMinus", "OPlus", "OMinus" })
            {
                // The enum name is made from the field name by inserting an underscore, e.g.
                // "ABMinus" gives "AB_Minus" and "APlus" gives "A_Plus"; each assignment also
                // stores the row and tip in the dictionaries.
                var type = (BloodSampleType)System.Enum.Parse(typeof(BloodSampleType), t.Replace("Plus", "_Plus").Replace("Minus", "_Minus"));
                Lab.Set(exp, t, rows[type] = Lab.Off("Row " + t));
                Lab.Set(exp, "tip_" + t, tips[type] = Tip("Tip " + t));
            }

            pipette = Lab.Thing("Pipette").AddComponent<PipetteScript_BloodTest>();
            pipette.gameObject.AddComponent<Animation>();
            pipette.BloodColumn = Lab.Off("Blood Column", typeof(Animation), typeof(MeshRenderer));
            pipette.BloodSamplesManager = tubes;
            pipette.Blood_PS = Lab.Off("Blood Drops");
            pipette.RightPlateSample = rightBlood;
            pipette.MiddlePlateSample = middleBlood;
            pipette.LeftPlateSample = leftBlood;
            pipette.PipetteGlass = new GameObject("Glass", typeof(MeshRenderer));
            // Both materials are named so the tests can tell a dirty glass from a clean one by
            // material name.
            pipette.PipetteGlassOriginalMaterial = new Material((Shader)null) { name = "Clean" };
            pipette.PipetteGlassDirtyMaterial = new Material((Shader)null) { name = "Dirty" };
            pipette.TrashDoor = new GameObject("Bin Door", typeof(Animation));
            pipette.ExpManag = exp;
            // The manager links back to the pipette, so the two are wired both ways.
            exp.PipetteScript = pipette;

            yellow = Dropper(BloodAntiChemical.Yellow);
            blue = Dropper(BloodAntiChemical.Blue);
            white = Dropper(BloodAntiChemical.White);

            microscope = Lab.Thing("Microscope").AddComponent<MicroScopeScript_BloodTest>();
            microscope.UILable = Lab.Off("Microscope Label");
            // Index 7 is the scene the microscope test registers with EngineLoop.RegisterScene,
            // and then expects to become active.
            microscope.MicroScopeSceneIndex = 7;
            exp.MicroScopeScript = microscope;

            pen = Lab.Thing("Lancet").AddComponent<PenScript_BloodTest>();
            pen.ExpManager = exp;
            pen.Pen = new GameObject("Pen Model", typeof(Outline1));
            pen.VirtualCamAnimation = Lab.Off("Finger Camera");
            pen.Animation = Lab.Off("Finger Animation");
            // The pen gets the tube scripts in the same index order as the manager's list.
            pen.BloodSamples = tubes.BloodSamples.Select(t => t.GetComponent<ChooseBloodSampleScript>()).ToList();
        });
        EngineLoop.Step();
    }

    GameObject Tube(BloodSampleType type) { return tubes.BloodSamples[tubes.FromSampleTypeToIndex(type)]; }
    /// <summary>
    /// Name of the last clip played on the object's Animation; the asserts below compare against
    /// it.
    /// </summary>
    static string Played(GameObject go) { return go.GetComponent<Animation>().LastPlayed; }

    /// <summary>
    /// Raises the tube, waits 2.5 s, draws from it, waits again, then touches each dish twice in
    /// right, middle, left order with 2.5 s after each, and ends at the bin; after this the step
    /// counter reads 6.
    /// </summary>
    void DrawAndFill(BloodSampleType type)
    {
        EngineLoop.Click(Tube(type));
        EngineLoop.Run(2.5f);
        EngineLoop.Collide(pipette.gameObject, Tube(type));
        EngineLoop.Run(2.5f);
        foreach (var dish in new[] { right, middle, left })
        {
            EngineLoop.Collide(pipette.gameObject, dish);
            EngineLoop.Collide(pipette.gameObject, dish);
            EngineLoop.Run(2.5f);
        }
        EngineLoop.Collide(pipette.gameObject, bin);
    }

    /// <summary>
    /// Yellow goes to the right dish, blue to the middle and white to the left; the result test
    /// reads these dishes' labels as Anti - B, Anti - A and Anti - D.
    /// </summary>
    void AddAntisera()
    {
        EngineLoop.Collide(yellow.gameObject, right);
        EngineLoop.Collide(blue.gameObject, middle);
        EngineLoop.Collide(white.gameObject, left);
    }

    /// <summary>
    /// A raised tube sets step 1; clicking another first lowers it and raises the new one about 2 s
    /// later, clicking the raised one lowers it and returns to step 0, and any tube can then be
    /// raised again.
    /// </summary>
    [Fact]
    public void ClickingATubeRaisesItLowersTheRaisedOneAndAClickAgainLowersIt()
    {
        BuildScene();
        EngineLoop.Click(Tube(BloodSampleType.A_Plus));
        Assert.Equal("RaiseUp Anim A+", Played(Tube(BloodSampleType.A_Plus)));
        EngineLoop.Run(2.5f);
        Assert.Equal(1, steps.CurrentStep);

        EngineLoop.Click(Tube(BloodSampleType.B_Minus));
        Assert.Equal("PutDown Anim A+", Played(Tube(BloodSampleType.A_Plus)));
        EngineLoop.Run(2f);
        Assert.Equal("RaiseUp Anim B-", Played(Tube(BloodSampleType.B_Minus)));
        EngineLoop.Run(2.5f);
        EngineLoop.Click(Tube(BloodSampleType.B_Minus));
        Assert.Equal("PutDown Anim B-", Played(Tube(BloodSampleType.B_Minus)));
        EngineLoop.Run(2f);
        Assert.Equal(0, steps.CurrentStep);

        EngineLoop.Click(Tube(BloodSampleType.A_Plus));
        Assert.Equal("RaiseUp Anim A+", Played(Tube(BloodSampleType.A_Plus)));
    }

    /// <summary>
    /// Played[0] is the first clip the pipette played. After filling, the glass is dirty and the
    /// bin door opens; 2 s later it closes and the glass is clean, while SampleType still records
    /// O-.
    /// </summary>
    [Fact]
    public void ThePipetteDrawsTheRaisedSampleFillsTheDishesRightToLeftAndGoesInTheBin()
    {
        BuildScene();
        DrawAndFill(BloodSampleType.O_Minus);
        Assert.Equal("Pipette Anim O-", pipette.GetComponent<Animation>().Played[0]);
        Assert.Equal("PutDown Anim O-", Played(Tube(BloodSampleType.O_Minus)));
        Assert.True(rightBlood.activeSelf && middleBlood.activeSelf && leftBlood.activeSelf);
        Assert.Equal("Dirty", pipette.PipetteGlass.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(6, steps.CurrentStep);
        Assert.Equal("TrashOpen Anim", Played(pipette.TrashDoor));
        EngineLoop.Run(2f);
        Assert.Equal("TrashClose Anim", Played(pipette.TrashDoor));
        Assert.Equal("Clean", pipette.PipetteGlass.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(BloodSampleType.O_Minus, pipette.SampleType);
    }

    /// <summary>
    /// About 2.1 s after the click the finger camera shows and the sample is O+; 18.5 s later all
    /// dishes hold blood at step 6, and 2 s more hide the camera and show the pen model again.
    /// </summary>
    [Fact]
    public void TheLancetPenFillsTheDishesWithOwnBloodAsOPlus()
    {
        BuildScene();
        EngineLoop.Click(pen.gameObject);
        EngineLoop.Run(2.1f);
        Assert.True(pen.VirtualCamAnimation.activeSelf && exp.SampleType == BloodSampleType.O_Plus);
        EngineLoop.Run(18.5f);
        Assert.True(rightBlood.activeSelf && middleBlood.activeSelf && leftBlood.activeSelf);
        Assert.Equal(6, steps.CurrentStep);
        EngineLoop.Run(2f);
        Assert.False(pen.VirtualCamAnimation.activeSelf);
        Assert.True(pen.Pen.activeSelf);
    }

    /// <summary>
    /// At step 0 the dropper is refused; setting step 6 directly skips the blood stage. Yellow is
    /// then refused on the middle dish as already used, and blue on the right dish because that
    /// dish is filled.
    /// </summary>
    [Fact]
    public void EachDishTakesOneAntiserumAndAUsedOneIsRefused()
    {
        BuildScene();
        EngineLoop.Collide(yellow.gameObject, right);
        Assert.Equal(BloodPlateState.UnFilled, exp.RightPlateState);
        steps.CurrentStep = 6;
        EngineLoop.Collide(yellow.gameObject, right);
        Assert.Equal(BloodPlateState.FilledWithYellow, exp.RightPlateState);
        Assert.Equal("ChemicalRightPlate Anim", Played(yellow.gameObject));
        Assert.True(yellow.Yellow_PS.GetComponent<ParticleSystem>().isPlaying);
        EngineLoop.Collide(yellow.gameObject, middle);
        EngineLoop.Collide(blue.gameObject, right);
        Assert.Equal(BloodPlateState.UnFilled, exp.MiddlePlateState);
        EngineLoop.Collide(blue.gameObject, middle);
        Assert.Equal(BloodPlateState.FilledWithBlue, exp.MiddlePlateState);
    }

    /// <summary>
    /// Each row gives the expected clumping in the anti-B, anti-A and anti-D dishes: A+ carries A
    /// and D, so only anti-B stays clear, B- clumps only anti-B, AB+ all three and O- none.
    /// </summary>
    [Theory]
    [InlineData(BloodSampleType.A_Plus, false, true, true)]
    [InlineData(BloodSampleType.B_Minus, true, false, false)]
    [InlineData(BloodSampleType.AB_Plus, true, true, true)]
    [InlineData(BloodSampleType.O_Minus, false, false, false)]
    public void TheResultLabelsTheDishesClumpsTheMatchingOnesAndFillsTheTableRow(BloodSampleType type, bool antiB, bool antiA, bool antiD)
    {
        BuildScene();
        DrawAndFill(type);
        AddAntisera();
        // 3.1 s after the antisera the labels show; 4 s more brings clumping, read as
        // bloodDryAmount above 0, and exactly one table row, the tested type's, shown.
        EngineLoop.Run(3.1f);
        Assert.True(exp.RightDishUILable.activeSelf && exp.LeftDishUILable.activeSelf);
        Assert.Equal(new[] { "Anti - B", "Anti - A", "Anti - D" }, new[] { exp.RightDishUILableText.text, exp.MiddleDishUILableText.text, exp.LeftDishUILableText.text });
        Assert.Equal(Color.blue, exp.MiddleDishUILableText.color);
        EngineLoop.Run(4f);
        Assert.Equal(new[] { antiB, antiA, antiD }, new[] { rightBlood, middleBlood, leftBlood }.Select(b => b.GetComponent<MakeBloodDryNew>().bloodDryAmount > 0f));
        Assert.Equal(new[] { type }, rows.Where(r => r.Value.activeSelf).Select(r => r.Key));
    }

    /// <summary>
    /// The 26 s wait lets the result finish so the reset button shows. ResetExperiment hides
    /// dishes, labels, row and button, zeroes the clumping and the step, and leaves the tested
    /// type's tooltip turned on.
    /// </summary>
    [Fact]
    public void ResetClearsTheExperimentAndShowsTheTestedSamplesTooltip()
    {
        BuildScene();
        DrawAndFill(BloodSampleType.B_Minus);
        AddAntisera();
        EngineLoop.Run(26f);
        Assert.True(exp.ResetButton.activeSelf);
        exp.ResetExperiment();
        Assert.False(rightBlood.activeSelf || exp.RightDishUILable.activeSelf || rows[BloodSampleType.B_Minus].activeSelf || exp.ResetButton.activeSelf);
        Assert.Equal(0f, rightBlood.GetComponent<MakeBloodDryNew>().bloodDryAmount);
        Assert.Equal(BloodPlateState.UnFilled, exp.RightPlateState);
        Assert.Equal(0, steps.CurrentStep);
        Assert.Equal(new[] { BloodSampleType.B_Minus }, tips.Where(t => t.Value.Show).Select(t => t.Key));
        EngineLoop.Click(Tube(BloodSampleType.A_Plus));
        // Tubes react to clicks again after the reset.
        Assert.Equal("RaiseUp Anim A+", Played(Tube(BloodSampleType.A_Plus)));
    }

    /// <summary>
    /// A click before the result leaves the scene unchanged; after the result (25.1 s) the same
    /// click loads index 7. The table is then toggled twice, each slide given 0.8 s, and its x
    /// position and arrow icons checked open and closed.
    /// </summary>
    [Fact]
    public void TheMicroscopeOpensOnceTheResultIsInAndTheTableSlides()
    {
        EngineLoop.RegisterScene(7, "Microscope", () => { });
        BuildScene();
        EngineLoop.Click(microscope.gameObject);
        EngineLoop.Step();
        Assert.NotEqual(7, SceneManager.GetActiveScene().buildIndex);
        DrawAndFill(BloodSampleType.A_Minus);
        AddAntisera();
        EngineLoop.Run(25.1f);
        EngineLoop.Click(microscope.gameObject);
        EngineLoop.Step();
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);

        var table = new GameObject("Table").AddComponent<BloodTestTableAnimator>();
        table.TablePanel = new GameObject("Panel").AddComponent<RectTransform>();
        table.TableArrow = new GameObject("Arrow").AddComponent<RectTransform>();
        table.TableArrowButton = new GameObject("Arrow Button").AddComponent<Image>();
        table.TableArrowImageOpen = new GameObject("Open Icon");
        table.TableArrowImageClose = Lab.Off("Close Icon");
        table.ToggleTablePanel();
        EngineLoop.Run(0.8f);
        Assert.Equal(-121.5f, table.TablePanel.anchoredPosition.x, 3);
        Assert.True(table.TableArrowImageClose.activeSelf && !table.closed);
        table.ToggleTablePanel();
        EngineLoop.Run(0.8f);
        Assert.Equal(120.6f, table.TablePanel.anchoredPosition.x, 3);
        Assert.True(table.closed && table.TableArrowImageOpen.activeSelf);
    }

    /// <summary>
    /// Hovering with Show false leaves the tooltip animator without a state; leaving and hovering
    /// again after Show is set starts the manager updating, and the state turns "In" only after the
    /// delay and "Out" on leaving.
    /// </summary>
    [Fact]
    public void ATooltipShowsAfterItsDelayThroughTheManagerAndHidesOnExit()
    {
        BuildScene();
        var tip = tips[BloodSampleType.AB_Minus];
        var manager = tooltip.GetComponentInParent<TooltipManager>();
        EngineLoop.MouseOver(tip.gameObject);
        Assert.Null(tooltip.CurrentState);
        tip.Show = true;
        EngineLoop.MouseOver(null);
        EngineLoop.MouseOver(tip.gameObject);
        Assert.True(manager.allowUpdating);
        Assert.Same(tooltip.GetComponentInChildren<LayoutElement>(), manager.contentLE);
        EngineLoop.Run(0.4f);
        Assert.Null(tooltip.CurrentState);
        EngineLoop.Run(0.2f);
        Assert.Equal("In", tooltip.CurrentState);
        EngineLoop.MouseOver(null);
        Assert.Equal("Out", tooltip.CurrentState);
        Assert.False(manager.allowUpdating);
    }
}
