/*
 * Tests the hydrogen experiment by building its scene in code and driving the tools through
 * collisions, clicks and timed runs. BuildLab wires the forceps, balloon, pipette and splint to
 * shared objects such as the beaker cap, the air balloon and the language manager, then starts the
 * step manager at a chosen step. Each test starts at the step the previous stage ends on (0, 4, 6,
 * 8 and 12) and checks which objects, clips and step numbers follow. The last test checks that a
 * closed beaker, a wrong step or a step already running leaves the tools idle.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class HydrogenTests : EngineTest
{
    /// <summary>
    /// Holds the scene's objects so the tests can reach the components BuildLab wired together.
    /// </summary>
    class Scene
    {
        public ExperimentStepManager Steps;
        public Forceps Forceps;
        public GameObject ZnPlate, TestTube, Beaker;
        public TakeOffForced BeakerCap;
        public Ballon Balloon;
        public GameObject Acid, AcidCap;
        public PipetteScriptC Pipette;
        public StartFire Burner;
        public WoodStick Stick;
    }

    /// <summary>
    /// Creates an object already inactive, so a test can see when the code under test shows it.
    /// </summary>
    static GameObject Hidden(string name, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Builds the whole lab in one pass so that every cross-reference, such as the cap shared by
    /// the forceps and the balloon, is set before the first frame runs.
    /// </summary>
    static Scene BuildLab(int step = 0)
    {
        var lab = new Scene();
        EngineLoop.Build(() =>
        {
            lab.Steps = Lab.StepManager();
            lab.ZnPlate = new GameObject("ZincPlate", typeof(BoxCollider)) { tag = "ZnPlate" };
            lab.TestTube = new GameObject("TestTube", typeof(BoxCollider)) { tag = "TestTube" };
            lab.Beaker = new GameObject("Beaker", typeof(BoxCollider), typeof(Animator)) { tag = "Beaker" };
            // The beaker's Animator starts disabled so the balloon test can see that placing the
            // balloon enables it.
            lab.Beaker.GetComponent<Animator>().enabled = false;
            lab.BeakerCap = new GameObject("BeakerCap", typeof(BoxCollider)).AddComponent<TakeOffForced>();
            lab.BeakerCap.transform.position = new Vector3(0f, 2f, 0f);
            // The cap starts at (0, 2, 0); clicking it moves it to (1, 0, 0), which the beaker
            // test checks.
            lab.BeakerCap.newpos = new Vector3(1f, 0f, 0f);

            var f = lab.Forceps = new GameObject("Forceps", typeof(BoxCollider), typeof(Animation), typeof(MouseTarget2D)).AddComponent<Forceps>();
            f.ZnStone = Hidden("ZnStone");
            f.FallingZnStone = Hidden("FallingZn");
            f.FallingZnStoneBeaker = Hidden("FallingZnBeaker");
            f.TestTubeZincStone1 = Hidden("TubeZn1"); f.TestTubeZincStone2 = Hidden("TubeZn2");
            f.BeakerZincStone1 = Hidden("BeakerZn1"); f.BeakerZincStone2 = Hidden("BeakerZn2");
            f.BeakerCAP = lab.BeakerCap;
            f.BeakerBubbles_PS = Make<ParticleSystem>("BeakerBubbles");
            // Looping starts off so the beaker test can show that the second zinc piece turns it
            // on.
            f.BeakerBubbles_PS.loop = false;
            f.BeakerBoiling_Liquid = Hidden("BoilingLiquid");
            f.BeakerSmoke = Hidden("BeakerSmoke");

            var b = lab.Balloon = new GameObject("Balloon", typeof(BoxCollider), typeof(MeshRenderer), typeof(MouseTarget2D)).AddComponent<Ballon>();
            b.Cursor = b.gameObject.AddComponent<CursorIcon>();
            // The cursor gets a real texture so that hovering over the balloon gives a non-null
            // Cursor.Current.
            b.Cursor.curs = new Texture2D(32, 32);
            b.BeakerCAP = lab.BeakerCap;
            b.Beaker = lab.Beaker;
            b.BeakerHere = new GameObject("BeakerHere");
            b.AirBallon = Hidden("AirBalloon", typeof(Animator));
            b.Self = b.gameObject;
            b.AirBallon.AddComponent<BoxCollider>();
            b.AirBallon.tag = "AirBallon";

            var lang = Make<ExperimentLanguageManager>("LanguageManager");
            // English is chosen, so a wrong pipette volume shows the English error and the English
            // shell gets the reset button.
            lang.CurrentLanguage = LanguageType.English;
            lab.Acid = new GameObject("HCl", typeof(BoxCollider)) { tag = "HCL" };
            lab.AcidCap = new GameObject("HClCap", typeof(BoxCollider));
            lab.AcidCap.AddComponent<TakeOff>().newpos = Vector3.one;
            var p = lab.Pipette = new GameObject("Pipette", typeof(BoxCollider), typeof(Animation), typeof(MouseTarget2D)).AddComponent<PipetteScriptC>();
            p.HCL_CAP = lab.AcidCap.GetComponent<TakeOff>();
            p.UICanvas = Hidden("VolumeCanvas", typeof(Animation));
            p.InputField = Make<TMP_InputField>("Volume");
            p.CorrectVolError_Arabic = Hidden("ErrorArabic");
            p.CorrectVolError_English = Hidden("ErrorEnglish");
            p.LanguageManager = lang;

            lab.Burner = new GameObject("Burner", typeof(BoxCollider)) { tag = "Fire" }.AddComponent<StartFire>();
            lab.Burner.FirePS = Hidden("BurnerFlame");
            var s = lab.Stick = new GameObject("Splint", typeof(BoxCollider), typeof(Animation), typeof(MouseTarget2D)).AddComponent<WoodStick>();
            s.StartFire = lab.Burner;
            s.Flame = Hidden("SplintFlame", typeof(ParticleSystem));
            s.Bomb_PS = Make<ParticleSystem>("Pop");
            s.AirBallonExplosion_PS = Make<ParticleSystem>("Burst");
            s.TestTube_VirtualCam = Hidden("TubeCam");
            s.AirBallon_VirtualCam = Hidden("BalloonCam");
            s.AirBallon = b.AirBallon;
            s.NoteAnim = Make<Animation>("Note");
            s.LanguageManager = lang;
        });
        // The step is set after the build, so the first Step runs with the scene already at that
        // stage.
        lab.Steps.CurrentStep = step;
        EngineLoop.Step();
        return lab;
    }

    /// <summary>
    /// Picks up a piece of zinc: the collision with the plate starts the clip, OnForcepsPick is
    /// called directly, and five seconds let the step finish.
    /// </summary>
    static void Pick(Scene lab)
    {
        EngineLoop.Collide(lab.Forceps.gameObject, lab.ZnPlate);
        EngineLoop.Call(lab.Forceps, "OnForcepsPick", null);
        EngineLoop.Run(5f);
    }

    [Fact]
    public void TheForcepsPutTwoPiecesOfZincIntoTheTestTube()
    {
        var lab = BuildLab();
        var anim = lab.Forceps.GetComponent<Animation>();
        EngineLoop.Collide(lab.Forceps.gameObject, lab.ZnPlate);
        // Touching the plate only plays the pick clip; the stone shows once OnForcepsPick is
        // called.
        Assert.Equal("ForcepsPick Anim", anim.LastPlayed);
        EngineLoop.Call(lab.Forceps, "OnForcepsPick", null);
        Assert.True(lab.Forceps.ZnStone.activeSelf);
        EngineLoop.Run(5f);

        EngineLoop.Collide(lab.Forceps.gameObject, lab.TestTube);
        Assert.Equal("ForcepsDrop Anim", anim.LastPlayed);
        EngineLoop.Call(lab.Forceps, "OnForcepsDrop", null);
        Assert.False(lab.Forceps.ZnStone.activeSelf);
        Assert.True(lab.Forceps.FallingZnStone.activeSelf);
        // After 3.5 s the falling stone is hidden and the first stone in the tube is shown. The
        // second stays hidden until the second drop.
        EngineLoop.Run(3.5f);
        Assert.False(lab.Forceps.FallingZnStone.activeSelf);
        Assert.True(lab.Forceps.TestTubeZincStone1.activeSelf);
        Assert.False(lab.Forceps.TestTubeZincStone2.activeSelf);

        Pick(lab);
        EngineLoop.Collide(lab.Forceps.gameObject, lab.TestTube);
        EngineLoop.Call(lab.Forceps, "OnForcepsDrop", null);
        EngineLoop.Run(3.5f);
        // Two pick-and-drop rounds take the step from 0 to 4.
        Assert.Equal(4, lab.Steps.CurrentStep);
        Assert.True(lab.Forceps.TestTubeZincStone1.activeSelf && lab.Forceps.TestTubeZincStone2.activeSelf);
    }

    [Fact]
    public void ThePipetteTakesTenOfAcidAndShowsTheErrorInTheLanguageInUseForOtherVolumes()
    {
        var lab = BuildLab(4);
        var p = lab.Pipette;
        EngineLoop.Collide(p.gameObject, lab.Acid);
        // The acid cap is still on, so the first touch starts no step.
        Assert.False(lab.Steps.IsCurrentStepRunning());
        EngineLoop.Click(lab.AcidCap);
        EngineLoop.Collide(p.gameObject, lab.Acid);
        Assert.Equal("PipetteIn Anim", p.GetComponent<Animation>().LastPlayed);
        EngineLoop.Run(1f);
        Assert.True(p.UICanvas.activeSelf);
        // A volume of 5 is rejected: the English error shows, the Arabic one stays hidden, and the
        // canvas plays its shake clip.
        p.InputField.Type("5");
        Assert.True(p.CorrectVolError_English.activeSelf);
        Assert.False(p.CorrectVolError_Arabic.activeSelf);
        Assert.Equal("CorrectValumShake Anim", p.UICanvas.GetComponent<Animation>().LastPlayed);
        // Only 10 is accepted. It hides the canvas and the error and plays the filling clip. The
        // drop into the tube then takes the step from 4 to 6.
        p.InputField.Type("10");
        Assert.False(p.UICanvas.activeSelf || p.CorrectVolError_English.activeSelf);
        Assert.Equal("PipetteAnim", p.GetComponent<Animation>().LastPlayed);
        EngineLoop.Run(1.5f);
        EngineLoop.Collide(p.gameObject, lab.TestTube);
        Assert.Equal("PipetteDrop Anim", p.GetComponent<Animation>().LastPlayed);
        EngineLoop.Run(3f);
        Assert.Equal(6, lab.Steps.CurrentStep);
    }

    [Fact]
    public void TheSplintLightsAtTheBurningBurnerAndPopsAtTheTube()
    {
        var lab = BuildLab(6);
        var s = lab.Stick;
        EngineLoop.Collide(s.gameObject, lab.Burner.gameObject);
        // The burner is not lit yet, so touching it leaves the splint idle.
        Assert.False(lab.Steps.IsCurrentStepRunning());
        EngineLoop.Click(lab.Burner.gameObject);
        EngineLoop.Collide(s.gameObject, lab.Burner.gameObject);
        Assert.Equal("FireWoodStick", s.GetComponent<Animation>().LastPlayed);
        // A second click on the burner while the splint is lighting leaves the fire on.
        EngineLoop.Click(lab.Burner.gameObject);
        Assert.True(lab.Burner.IsFireActive);
        EngineLoop.Call(s, "OnFireWoodStick", null);
        Assert.True(s.Flame.activeSelf);
        EngineLoop.Run(3f);
        Assert.False(lab.Burner.stop_action);

        EngineLoop.Collide(s.gameObject, lab.TestTube);
        // Touching the tube with the lit splint and calling OnTestTubeBomb plays the pop and
        // switches to the tube camera.
        EngineLoop.Call(s, "OnTestTubeBomb", null);
        Assert.True(s.Bomb_PS.isPlaying && s.TestTube_VirtualCam.activeSelf);
        EngineLoop.Run(2f);
        Assert.Equal("NoteAnim", s.NoteAnim.LastPlayed);
        // The note opens 2 s after the pop and closes 25 s later. By then the step is 8 and the
        // flame and tube camera are off.
        EngineLoop.Run(25f);
        Assert.Equal(8, lab.Steps.CurrentStep);
        Assert.Equal("NoteAnimFinish", s.NoteAnim.LastPlayed);
        Assert.False(s.Flame.activeSelf || s.TestTube_VirtualCam.activeSelf);
    }

    [Fact]
    public void ZincInTheOpenBeakerBubblesBoilsAndSmokes()
    {
        var lab = BuildLab(8);
        EngineLoop.Click(lab.BeakerCap.gameObject);
        // Clicking the cap moves it to its newpos, which opens the beaker for the zinc and the
        // balloon.
        Assert.Equal(new Vector3(1f, 0f, 0f), lab.BeakerCap.transform.position);
        Pick(lab);
        EngineLoop.Collide(lab.Forceps.gameObject, lab.Beaker);
        Assert.Equal("ForcepsDropBeaker Anim", lab.Forceps.GetComponent<Animation>().LastPlayed);
        EngineLoop.Call(lab.Forceps, "OnForcepsBeakerDrop", null);
        Assert.True(lab.Forceps.FallingZnStoneBeaker.activeSelf);
        EngineLoop.Run(3f);
        Assert.True(lab.Forceps.BeakerZincStone1.activeSelf);
        EngineLoop.Run(2f);
        // After one piece of zinc, five seconds pass and the bubbles still have not started.
        Assert.False(lab.Forceps.BeakerBubbles_PS.isPlaying);

        Pick(lab);
        EngineLoop.Collide(lab.Forceps.gameObject, lab.Beaker);
        EngineLoop.Call(lab.Forceps, "OnForcepsBeakerDrop", null);
        EngineLoop.Run(3f);
        // Two pick-and-drop rounds take the step from 8 to 12.
        Assert.Equal(12, lab.Steps.CurrentStep);
        Assert.True(lab.Forceps.BeakerZincStone2.activeSelf);
        EngineLoop.Run(2f);
        // Counted from the second piece landing, looping bubbles start within 2 s, the boiling
        // liquid shows within 3 s, and smoke shows within 4 s.
        Assert.True(lab.Forceps.BeakerBubbles_PS.isPlaying && lab.Forceps.BeakerBubbles_PS.loop);
        Assert.False(lab.Forceps.BeakerBoiling_Liquid.activeSelf);
        EngineLoop.Run(1f);
        Assert.True(lab.Forceps.BeakerBoiling_Liquid.activeSelf);
        EngineLoop.Run(1f);
        Assert.True(lab.Forceps.BeakerSmoke.activeSelf);
    }

    [Fact]
    public void TheBalloonOnTheOpenBeakerInflatesAndTheLitSplintBurstsIt()
    {
        // Two shells are built, one English and one Arabic, to show that only the shell for the
        // language in use gets the reset button.
        var english = ShellTests.BuildShell(typeof(MainUIManagerEnglish));
        var arabic = ShellTests.BuildShell(typeof(MainUIManagerAnimator));
        var lab = BuildLab(12);
        lab.Stick.EnglishUI = english;
        lab.Stick.ArabicUI = arabic;
        EngineLoop.Click(lab.BeakerCap.gameObject);
        EngineLoop.MouseOver(lab.Balloon.gameObject);
        Assert.NotNull(Cursor.Current);
        EngineLoop.Collide(lab.Balloon.gameObject, lab.Beaker);
        // Placing the balloon on the open beaker clears the hover cursor, hides the balloon and
        // disables its collider, and enables the beaker's Animator.
        Assert.Null(Cursor.Current);
        Assert.False(lab.Balloon.GetComponent<Collider>().enabled || lab.Balloon.GetComponent<Renderer>().enabled);
        Assert.True(lab.Beaker.GetComponent<Animator>().enabled);
        // The air balloon is still hidden at 10.9 s and shows at 11 s. At that point the step is
        // 13 and the beaker marker is hidden.
        EngineLoop.Run(10.9f);
        Assert.False(lab.Balloon.AirBallon.activeSelf);
        EngineLoop.Run(0.1f);
        Assert.Equal(13, lab.Steps.CurrentStep);
        Assert.True(lab.Balloon.AirBallon.activeSelf);
        Assert.False(lab.Balloon.BeakerHere.activeSelf);

        EngineLoop.Click(lab.Burner.gameObject);
        EngineLoop.Collide(lab.Stick.gameObject, lab.Burner.gameObject);
        EngineLoop.Run(3f);
        // The splint is lit at the burner first. Touching the air balloon with it then switches to
        // the balloon camera, and 2 s later the explode flag and the burst effect are on.
        EngineLoop.Collide(lab.Stick.gameObject, lab.Balloon.AirBallon);
        Assert.True(lab.Stick.AirBallon_VirtualCam.activeSelf);
        EngineLoop.Run(2f);
        Assert.True(lab.Balloon.AirBallon.GetComponent<Animator>().GetBool("explode"));
        Assert.True(lab.Stick.AirBallonExplosion_PS.isPlaying);
        // The reset button shows 7 s after the touch, not at 6.9 s. At that point the step is 15,
        // and only the English shell shows its button.
        EngineLoop.Run(4.9f);
        Assert.False(english.ResetButtonCanvas.activeSelf);
        EngineLoop.Run(0.1f);
        Assert.Equal(15, lab.Steps.CurrentStep);
        Assert.True(english.ResetButtonCanvas.activeSelf);
        Assert.False(arabic.ResetButtonCanvas.activeSelf);
    }

    [Fact]
    public void AClosedBeakerAndARunningStepHoldTheToolsBack()
    {
        var lab = BuildLab(9);
        // At step 9 with the cap on, touching the beaker plays nothing.
        EngineLoop.Collide(lab.Forceps.gameObject, lab.Beaker);
        lab.Steps.CurrentStep = 12;
        // At step 12 with the cap still on, the balloon is not placed. After 12 s the step is
        // still 12 and the balloon's collider is still enabled.
        EngineLoop.Collide(lab.Balloon.gameObject, lab.Beaker);
        EngineLoop.Run(12f);
        Assert.Equal(12, lab.Steps.CurrentStep);
        Assert.Empty(lab.Forceps.GetComponent<Animation>().Played);
        Assert.True(lab.Balloon.GetComponent<Collider>().enabled);

        lab.Steps.CurrentStep = 0;
        EngineLoop.Collide(lab.Forceps.gameObject, lab.ZnPlate);
        // The second touch comes while the pick is running. It is ignored, so one clip plays and
        // the step reaches only 1.
        EngineLoop.Collide(lab.Forceps.gameObject, lab.ZnPlate);
        EngineLoop.Run(5f);
        Assert.Single(lab.Forceps.GetComponent<Animation>().Played);
        Assert.Equal(1, lab.Steps.CurrentStep);
    }
}
