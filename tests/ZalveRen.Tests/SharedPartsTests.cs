/*
 * Tests for the parts shared across experiments: glow hints, step counters, dragging, caps and
 * burner, hover outlines and captions, and the cursor icon. Each test builds its objects in
 * EngineLoop.Build and then advances simulated time or mouse state. It asserts on visible effects
 * such as the emission keyword, active flags, positions and step numbers. Glowing and Lit are the
 * helpers for the glow tests: one makes a glowable mesh, the other checks whether it is glowing
 * now.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SharedPartsTests : EngineTest
{
    /// <summary>
    /// A mesh with its own material and a disabled GlowVfx. Lit checks whether the material has the
    /// _EMISSION keyword turned on.
    /// </summary>
    static GlowVfx Glowing(string name)
    {
        var mesh = new GameObject(name).AddComponent<MeshRenderer>();
        mesh.material = new Material((Shader)null);
        var glow = mesh.gameObject.AddComponent<GlowVfx>();
        glow.enabled = false;
        return glow;
    }

    static bool Lit(GlowVfx glow) { return glow.GetComponent<Renderer>().material.IsKeywordEnabled("_EMISSION"); }

    [Fact]
    public void AnUntouchedStepGlowsItsMeshesAndShowsItsArrowsUntilTheStepBegins()
    {
        ExperimentStepManager steps = null;
        GlowVfx flask = null, stopper = null;
        GameObject arrow = null;
        EngineLoop.Build(() =>
        {
            steps = Lab.StepManager();
            flask = Glowing("Flask");
            stopper = Glowing("Stopper");
            // The stopper is a child of the flask, so the test can check that a glowing mesh
            // lights its children as well.
            stopper.transform.SetParent(flask.transform);
            arrow = new GameObject("Arrow");
            arrow.SetActive(false);
            var hints = new GameObject("Glow").AddComponent<ExperimentGlowManager>();
            // Counter 2 means the hint waits two seconds on an untouched step. At 1.9 s nothing
            // shows, and at 2.1 s everything does.
            hints.Counter = 2f;
            hints.GlowSteps = new List<_GlowStep> { new _GlowStep { Step = 0, Meshes = new List<GameObject> { flask.gameObject }, Arrows = new List<GameObject> { arrow } } };
        });
        EngineLoop.Run(1.9f);
        Assert.False(Lit(flask) || arrow.activeSelf);
        EngineLoop.Run(0.2f);
        Assert.True(Lit(flask) && Lit(stopper) && arrow.activeSelf);
        // Beginning the step clears the glow on the flask and its child and hides the arrow within
        // one frame.
        steps.BeginStep();
        EngineLoop.Step();
        Assert.False(Lit(flask) || Lit(stopper) || arrow.activeSelf);
    }

    [Fact]
    public void GlowManagerScriptRearmsOnAStepChangeAndSkipsAnIdleStep()
    {
        GameSteps game = null;
        GlowVfx first = null, second = null;
        EngineLoop.Build(() =>
        {
            first = Glowing("First");
            second = Glowing("Second");
            var hints = new GameObject("Glow").AddComponent<GlowManagerScript>();
            hints.GameSteps = game = new GameObject("GameManager").AddComponent<GameSteps>();
            // TimeToWait is one second, counted from when the step becomes ready.
            hints.TimeToWait = 1f;
            hints.GlowSteps = new List<GlowStep> { new GlowStep { Step = 0, ObjectsToGlow = { first } }, new GlowStep { Step = 1, ObjectsToGlow = { second } } };
        });
        // While the step is Idle, even two seconds give no glow.
        game.StepState = StepState.Idle;
        EngineLoop.Run(2f);
        Assert.False(Lit(first));
        game.StepState = StepState.Ready;
        // Moving to step 1 restarts the wait. The second mesh lights between 0.9 s and 1.1 s
        // later, and step 0's mesh stays dark.
        game.GameManag = 1;
        EngineLoop.Run(0.9f);
        Assert.False(Lit(second));
        EngineLoop.Run(0.2f);
        Assert.True(Lit(second));
        Assert.False(Lit(first));
        // The glow steps serialize through JsonUtility with their Step numbers.
        Assert.Contains("\"Step\":1", JsonUtility.ToJson(Object.FindObjectOfType<GlowManagerScript>()));
    }

    [Fact]
    public void StepsMoveOnAndFireTheirEventsOnce()
    {
        var fired = new List<string>();
        GameSteps game = null;
        EngineLoop.Build(() =>
        {
            game = new GameObject("GameManager").AddComponent<GameSteps>();
            var step0 = new GameStepsEvent { Step = 0 };
            step0.OnStartStepEvent.AddListener(() => fired.Add("start 0"));
            step0.OnEndStepEvent.AddListener(() => fired.Add("end 0"));
            game.Events.Add(step0);
        });
        EngineLoop.Step();
        // OnStartStep marks the step Running and fires step 0's start event.
        game.OnStartStep();
        Assert.Equal(StepState.Running, game.StepState);
        game.OnEndStep();
        // The second OnEndStep comes while the step is no longer running, so end 0 is recorded
        // only once. The counter stops at 1 and the state returns to Ready.
        game.OnEndStep();
        Assert.Equal(new[] { "start 0", "end 0" }, fired);
        Assert.Equal(1, game.GameManag);
        Assert.Equal(StepState.Ready, game.StepState);
        // An explicit target jumps straight to step 5. The plain OnEndStep after it does not move
        // the counter, because no step was started.
        game.OnEndStep(5);
        game.OnEndStep();
        Assert.Equal(5, game.GameManag);

        var steps = Lab.StepManager();
        steps.BeginStep();
        Assert.True(steps.IsCurrentStepRunning());
        // The ExperimentStepManager follows the same pattern: ending a running step goes to 1 and
        // clears the running flag, and EndStep(7) jumps to 7.
        steps.EndStep();
        Assert.True(steps.At(1) && !steps.IsCurrentStepRunning());
        steps.EndStep(7);
        Assert.True(steps.At(7));
    }

    [Fact]
    public void ADraggedToolFollowsTheMouseWithinItsLimitsAndGoesBackWhenReleased()
    {
        Camera camera = null;
        MouseTarget2D pipette = null;
        EngineLoop.Build(() =>
        {
            camera = Lab.MainCamera(new Vector3(0f, 0f, -10f));
            pipette = Lab.Thing("Pipette", "Untagged", new Vector3(0f, 1f, 0f)).AddComponent<MouseTarget2D>();
            // Limits: x is kept between 0 and 2 and y between MovLimitYL 0 and MovLimitYM 3. The
            // mouse at (5, -4) therefore puts the pipette at (2, 0).
            pipette.MovLimitX = new Vector2(2f, 0f);
            pipette.MovLimitYL = 0f;
            pipette.MovLimitYM = 3f;
        });
        EngineLoop.Step();
        Input.mousePosition = camera.WorldToScreenPoint(new Vector3(0.5f, 2f, 0f));
        EngineLoop.MouseDown(pipette.gameObject);
        EngineLoop.Step();
        Assert.True(pipette.IsDragged());
        // While dragged, the tool sits exactly under the mouse point within the limits, here at
        // (0.5, 2).
        Assert.True(new Vector3(0.5f, 2f, 0f) == pipette.transform.position);
        Input.mousePosition = camera.WorldToScreenPoint(new Vector3(5f, -4f, 0f));
        EngineLoop.Step();
        Assert.True(new Vector3(2f, 0f, 0f) == pipette.transform.position);
        EngineLoop.MouseUp();
        EngineLoop.Step();
        Assert.False(pipette.IsDragged());
        // On release the tool returns to where it started, (0, 1).
        Assert.Equal(new Vector3(0f, 1f, 0f), pipette.transform.position);

        // A disabled MouseTarget2D leaves a moved tool where it was put.
        pipette.enabled = false;
        pipette.transform.position = new Vector3(0f, -1f, 0f);
        EngineLoop.Step();
        Assert.Equal(new Vector3(0f, -1f, 0f), pipette.transform.position);
    }

    [Fact]
    public void CapsOpenAndCloseAndTheBurnerLightsAndGoesOut()
    {
        ExperimentStepManager steps = null;
        TakeOff cap = null;
        TakeOffForced seal = null;
        BeakerCAPTakeOff lid = null;
        StartFire burner = null;
        EngineLoop.Build(() =>
        {
            // The step manager starts at step 3, the cap's DontCloseAtStep.
            steps = Lab.StepManager(3);
            cap = Lab.Thing("Cap", "Untagged", Vector3.one).AddComponent<TakeOff>();
            cap.newpos = new Vector3(1f, 2f, 1f);
            cap.DontCloseAtStep = 3;
            seal = Lab.Thing("Seal").AddComponent<TakeOffForced>();
            seal.newpos = Vector3.up;
            lid = Lab.Thing("Lid").AddComponent<BeakerCAPTakeOff>();
            lid.newpos = Vector3.up;
            burner = Lab.Thing("Burner").AddComponent<StartFire>();
            burner.FirePS = new GameObject("Fire");
            burner.FirePS.SetActive(false);
        });
        EngineLoop.Step();
        EngineLoop.Click(cap.gameObject);
        Assert.Equal(new Vector3(1f, 2f, 1f), cap.transform.position);
        // At step 3 a second click does not close the cap. After EndStep moves past that step, the
        // next click closes it and puts it back at Vector3.one.
        EngineLoop.Click(cap.gameObject);
        Assert.True(cap.iamoff);
        steps.EndStep();
        EngineLoop.Click(cap.gameObject);
        Assert.False(cap.iamoff);
        Assert.Equal(Vector3.one, cap.transform.position);

        EngineLoop.Click(seal.gameObject);
        // TakeOffForced stays off at its new position after a second click. BeakerCAPTakeOff goes
        // back to the origin and is no longer off.
        EngineLoop.Click(seal.gameObject);
        Assert.True(seal.iamoff);
        Assert.Equal(Vector3.up, seal.transform.position);
        EngineLoop.Click(lid.gameObject);
        EngineLoop.Click(lid.gameObject);
        Assert.False(lid.iamoff);
        Assert.Equal(Vector3.zero, lid.transform.position);

        EngineLoop.Click(burner.gameObject);
        Assert.True(burner.FirePS.activeSelf && burner.IsFireActive);
        EngineLoop.Click(burner.gameObject);
        Assert.False(burner.FirePS.activeSelf || burner.IsFireActive);
        // With stop_action set, a click on the unlit burner does not light it.
        burner.stop_action = true;
        EngineLoop.Click(burner.gameObject);
        Assert.False(burner.FirePS.activeSelf);
    }

    [Fact]
    public void HoverShowsOutlinesAndCaptionsAtTheirStepAndExitHidesThem()
    {
        ExperimentStepManager steps = null;
        GameSteps game = null;
        GameObject beaker = null, flask = null;
        Outline beakerOutline = null;
        Outline1 flaskOutline = null;
        ObjectCv scale = null;
        ObjectCvCondition burette = null;
        EngineLoop.Build(() =>
        {
            // The step manager starts at step 8, and the burette's caption is checked again after
            // it moves to 9.
            steps = Lab.StepManager(8);
            game = new GameObject("GameManager").AddComponent<GameSteps>();
            beaker = Lab.Thing("Beaker");
            beaker.AddComponent<OutLineManager>();
            beakerOutline = Lab.Thing("BeakerMesh", "Untagged", Vector3.zero, beaker.transform).AddComponent<Outline>();
            beakerOutline.enabled = false;
            flask = Lab.Thing("Flask");
            flask.AddComponent<OutLineManagerS>();
            flaskOutline = flask.AddComponent<Outline1>();
            flaskOutline.enabled = false;
            scale = Lab.Thing("Scale").AddComponent<ObjectCv>();
            scale.Cv = new GameObject("ScaleCaption");
            scale.Cv.SetActive(false);
            burette = Lab.Thing("Burette").AddComponent<ObjectCvCondition>();
            burette.GS = game;
            burette.Cv = new GameObject("BuretteCaption");
            burette.Cv.SetActive(false);
        });
        EngineLoop.Step();
        EngineLoop.MouseOver(beaker);
        EngineLoop.Step();
        Assert.True(beakerOutline.enabled);
        EngineLoop.MouseOver(flask);
        // Hovering the flask turns off the beaker's child outline and lights the flask's own
        // Outline1.
        EngineLoop.Step();
        Assert.False(beakerOutline.enabled);
        Assert.True(flaskOutline.enabled);
        // Leaving an object hides its outline at once, without an engine step.
        EngineLoop.MouseOver(null);
        Assert.False(flaskOutline.enabled);

        EngineLoop.MouseOver(scale.gameObject);
        EngineLoop.Step();
        Assert.True(scale.Cv.activeSelf);
        EngineLoop.MouseOver(burette.gameObject);
        EngineLoop.Step();
        // The plain ObjectCv caption hides once the mouse moves off its object. The burette's
        // caption stays hidden while the step conditions don't hold.
        Assert.False(scale.Cv.activeSelf || burette.Cv.activeSelf);
        // With the game counter at 13 and the step manager at 9, the burette's caption shows on
        // the next frame.
        game.GameManag = 13;
        steps.CurrentStep = 9;
        EngineLoop.Step();
        Assert.True(burette.Cv.activeSelf);
        EngineLoop.MouseOver(scale.gameObject);
        EngineLoop.Step();
        Assert.False(scale.Cv.activeSelf || burette.Cv.activeSelf);
    }

    [Fact]
    public void OutLineManager1LightsOnlyWhenTheCameraIsCloseToTheObject()
    {
        OutLineManager1 scale = null;
        Outline1 outline = null;
        EngineLoop.Build(() =>
        {
            scale = Lab.Thing("Scale").AddComponent<OutLineManager1>();
            outline = scale.gameObject.AddComponent<Outline1>();
            outline.enabled = false;
            // The camera starts three units from the object.
            scale.MainCamera = Lab.MainCamera(new Vector3(0f, 0f, -3f)).gameObject;
            scale.ObjectReference = scale.gameObject;
        });
        EngineLoop.Step();
        EngineLoop.MouseOver(scale.gameObject);
        EngineLoop.Step();
        Assert.False(outline.enabled);
        // Hovering alone is not enough. The outline lights only after the camera moves to 1.5
        // units away.
        scale.MainCamera.transform.position = new Vector3(0f, 0f, -1.5f);
        EngineLoop.Step();
        Assert.True(outline.enabled);
        EngineLoop.MouseOver(null);
        Assert.False(outline.enabled);
    }

    [Fact]
    public void CursorIconShowsItsCursorOverTheObjectAndRestoresItOnExitOrRelease()
    {
        var icon = Lab.Thing("Cotton").AddComponent<CursorIcon>();
        icon.curs = new Texture2D(8, 8);
        EngineLoop.MouseOver(icon.gameObject);
        Assert.Same(icon.curs, Cursor.Current);
        EngineLoop.MouseOver(null);
        Assert.Null(Cursor.Current);
        EngineLoop.MouseDown(icon.gameObject);
        // On mouse-down the cursor changes on the next frame, and mouse-up restores the default
        // cursor at once.
        EngineLoop.Step();
        Assert.Same(icon.curs, Cursor.Current);
        EngineLoop.MouseUp();
        Assert.Null(Cursor.Current);
        // With callme off, hovering no longer changes the cursor.
        icon.callme = false;
        EngineLoop.MouseOver(icon.gameObject);
        Assert.Null(Cursor.Current);
    }
}
