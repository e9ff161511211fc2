/*
 * Runs the water-electrolysis experiment from placing the electrodes in the pool, through the
 * powered reaction, to testing the collected gases with a burning stick. Scene.Build creates each
 * tool together with the hidden copies that appear in the pool or on the carrier when the tool is
 * used, and wires the tools, copies, cameras and canvases into the experiment scripts. The tests
 * follow the counter: eight actions take it from 0 to 8 during setup, the power-supply controls
 * and the timed reaction take it to 12, and the stick tests take it to 15. Further tests cover the
 * drag rotation of the focus object and inputs that arrive at the wrong step or while a step is
 * running.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WaterElectrolysisTests : EngineTest
{
    /// <summary>
    /// Keeps every built object reachable after the build, because the tests assert on copies,
    /// cameras and labels that no script exposes in a single place.
    /// </summary>
    class Scene
    {
        public ExperimentStepManager Steps;
        public GameObject Pool, Anode, AnodeReference, Cathode, CathodeReference, Bottle, RightTube, LeftTube;
        public GameObject RightTubeLiquid, LeftTubeLiquid, RightTubeReference, LeftTubeReference, AcidBottle, AcidCap, Dropper;
        public GameObject RightLiquid, GasesCamera, RightLabel, LeftLabel, PauseButton, RightOnCarrier, LeftOnCarrier;
        public GameObject PowerSupply, Canvas, PowerCanvas, Tip, PowerCamera, PlayerCamera, Switch, Controller, Knob;
        public GameObject Focus, FocusObject, FocusUI, RightCap, LeftCap, EffectsCamera, Flame;
        public StartFire Burner;
        public WoodStick_WaterElectroLysis Stick;
        public ParticleSystem RightStream, Acid, Bubbles;
        public Button Return;

        public static Scene Build()
        {
            var lab = new Scene();
            EngineLoop.Build(() =>
            {
                lab.Steps = Lab.StepManager();
                Lab.MainCamera(new Vector3(0f, 0f, -10f));
                lab.Pool = Lab.Thing("Water pool", "WaterPool");

                lab.Anode = Lab.Tool("Anode", "Electrode");
                // The anode's hidden copy and its wire are revealed in the pool. After the anode
                // is brought to the pool, the tests expect the copy to be active and the tool
                // itself to be inactive.
                var anode = lab.Anode.AddComponent<AnodeScript>();
                anode.AnodeWire = new GameObject("Anode wire");
                lab.AnodeReference = anode.AnodeReferenceObject = Hidden("Anode in pool");
                anode.AnodeReferenceWire = Hidden("Anode wire in pool");
                lab.Cathode = Lab.Tool("Cathode", "Electrode");
                var cathode = lab.Cathode.AddComponent<CathodeScript>();
                cathode.CathodeWire = new GameObject("Cathode wire");
                lab.CathodeReference = cathode.CathodeReferenceObject = Hidden("Cathode in pool");
                cathode.CathodeReferenceWire = Hidden("Cathode wire in pool");

                lab.RightTube = Lab.Tool("Right tube", "TestTubeRight");
                lab.RightTube.AddComponent<CursorIcon>();
                // The chained assignment stores the same hidden pool tube both in the tube script
                // and in the scene, so the test can see it appear.
                lab.RightTubeReference = lab.RightTube.AddComponent<RightTestTube_WaterElectroLysisi>().RightTestTubeReferenceObject = Hidden("Right tube in pool");
                lab.LeftTube = Lab.Tool("Left tube", "TestTubeLeft");
                lab.LeftTube.AddComponent<CursorIcon>();
                lab.LeftTubeReference = lab.LeftTube.AddComponent<LeftTestTube_WaterElectroLysisi>().LeftTestTubeReferenceObject = Hidden("Left tube in pool");
                lab.Bottle = Lab.Tool("Water bottle", "WaterBottle");
                var bottle = lab.Bottle.AddComponent<WaterBottleScript_WaterElectrolysyis>();
                bottle.RightTestTubeWater_PS = lab.RightStream = Make<ParticleSystem>("Right stream");
                bottle.LeftTestTubeWater_PS = Make<ParticleSystem>("Left stream");
                lab.RightTubeLiquid = bottle.TestTubeRightLiquid = Hidden("Right tube water");
                lab.LeftTubeLiquid = bottle.TestTubeLeftLiquid = Hidden("Left tube water");
                // The bottle receives the tubes' MouseTarget2D components, which come from
                // Lab.Tool.
                bottle.RightTubeMT = lab.RightTube.GetComponent<MouseTarget2D>();
                bottle.LeftTubeMT = lab.LeftTube.GetComponent<MouseTarget2D>();

                lab.AcidBottle = Lab.Thing("Acid bottle", "Acid1");
                lab.AcidCap = Lab.Thing("Acid cap");
                // The cap must be clicked off before the dropper accepts acid; at step 6, with the
                // cap still on, the acid bottle is ignored.
                lab.AcidCap.AddComponent<TakeOff>().newpos = Vector3.up;
                lab.Dropper = Lab.Tool("Dropper", "Dropper");
                var dropper = lab.Dropper.AddComponent<Dropper_WaterElectroLysis>();
                dropper.Acid_CAP = lab.AcidCap.GetComponent<TakeOff>();
                dropper.DropperLiquid = Hidden("Dropper liquid");
                dropper.Acid_PS = lab.Acid = Make<ParticleSystem>("Acid drops");
                dropper.LeftTestTubeBubbles = Make<ParticleSystem>("Left bubbles");
                dropper.RightTestTubeBubbles = lab.Bubbles = Make<ParticleSystem>("Right bubbles");
                lab.RightLiquid = dropper.RightReferenceTestTubeLiquid = Hidden("Right tube gas liquid");
                dropper.LeftReferenceTestTubeLiquid = Hidden("Left tube gas liquid");
                dropper.RightReferenceTestTubeLiquidMesh = new GameObject("Right tube liquid mesh");
                dropper.LeftReferenceTestTubeLiquidMesh = new GameObject("Left tube liquid mesh");
                // The dropper shares the tubes' pool copies, and these get Animation components
                // here because they are created by Hidden rather than as tools.
                dropper.RightReferenceTestTubeObject = lab.RightTubeReference;
                dropper.LeftReferenceTestTubeObject = lab.LeftTubeReference;
                lab.RightTubeReference.AddComponent<Animation>();
                lab.LeftTubeReference.AddComponent<Animation>();
                // Both carrier tubes start hidden. In the reaction test, the left one appears 5 s
                // after the gases camera closes and the right one 7 s after that.
                lab.RightOnCarrier = dropper.RightReferenceTestTubeObjectOnCarrier = Hidden("Right tube on carrier");
                lab.LeftOnCarrier = dropper.LeftReferenceTestTubeObjectOnCarrier = Hidden("Left tube on carrier");
                lab.GasesCamera = dropper.GasesVirtualCamera = Hidden("Gases camera");
                lab.RightLabel = dropper.RightTubeLableUI = Hidden("H2 label");
                lab.RightLabel.AddComponent<Animation>();
                lab.LeftLabel = dropper.LeftTubeLableUI = Hidden("O2 label");
                lab.LeftLabel.AddComponent<Animation>();
                lab.PauseButton = dropper.PauseButton = Hidden("Pause button");
                // An Animator, not an Animation, so the test reads CurrentState to see
                // "HideFreezeButton".
                lab.PauseButton.AddComponent<Animator>();

                lab.PowerSupply = Lab.Thing("Power supply", "PowerSupply");
                // Clicking the power supply swaps Cv, Cam1 and tip out for Cv1 and Cam. UIExist,
                // which the Return button calls, swaps them back.
                var power = lab.PowerSupply.AddComponent<OnClickPowerSupply>();
                power.Cur = lab.PowerSupply.AddComponent<CursorIcon>();
                lab.Canvas = power.Cv = new GameObject("Experiment canvas");
                lab.PowerCanvas = power.Cv1 = Hidden("Power supply canvas");
                lab.Tip = power.tip = new GameObject("Tip");
                lab.PowerCamera = power.Cam = Hidden("Power supply camera");
                lab.PlayerCamera = power.Cam1 = new GameObject("Player camera");
                lab.Return = Make<Button>("Return button");
                // Return sits inside the power-supply canvas, so it is only reachable while that
                // view is open.
                lab.Return.transform.SetParent(lab.PowerCanvas.transform);
                lab.Return.gameObject.AddComponent<Animation>();
                lab.Return.onClick.AddListener(power.UIExist);
                power.ReturnButton = lab.Return.gameObject;
                // With this link, leaving the power-supply view starts the reaction: the step
                // becomes 11 and stays running until the carrier tubes are placed.
                power.DropperScript = dropper;
                lab.Switch = Lab.Thing("Switch");
                // The switch and the voltage controller both refer to the power-supply camera, and
                // the knob carries the "PowerSupplyOn" tag that is triggered into the controller.
                lab.Switch.AddComponent<SwitchButton>().PowerSupplyCamera = lab.PowerCamera;
                lab.Controller = Lab.Thing("Voltage controller");
                var controller = lab.Controller.AddComponent<VoltageController>();
                controller.PlayerCamera = lab.PlayerCamera;
                controller.PowerSupplyCamera = lab.PowerCamera;
                lab.Knob = Lab.Thing("Voltage knob", "PowerSupplyOn");

                lab.Focus = Lab.Thing("Focus");
                lab.Focus.AddComponent<dragRotate>();
                // dragGam and dragGamUI both end up at the same y angle after a drag, as the drag
                // test checks.
                var focus = lab.Focus.AddComponent<Trun_Focus_WaterElectrolysis>();
                lab.FocusObject = focus.dragGam = new GameObject("Power supply model");
                lab.FocusUI = focus.dragGamUI = new GameObject("Power supply UI copy");

                lab.Burner = Lab.Thing("Burner", "Fire").AddComponent<StartFire>();
                // The burner's flame starts hidden, and the stick is rejected until the burner has
                // been clicked.
                lab.Burner.FirePS = Hidden("Burner flame");
                var stick = lab.Stick = Lab.Tool("Wood stick", "Untagged").AddComponent<WoodStick_WaterElectroLysis>();
                stick.StartFire = lab.Burner;
                stick.Fire = Make<ParticleSystem>("Stick fire");
                lab.Flame = stick.FireObject = new GameObject("Stick flame", typeof(Animation));
                lab.RightCap = stick.RightTestTubeCAP = new GameObject("Right tube cap", typeof(Animation));
                lab.LeftCap = stick.LeftTestTubeCAP = new GameObject("Left tube cap", typeof(Animation));
                stick.H2Effect = Make<ParticleSystem>("H2 pop");
                stick.O2Effect = Make<ParticleSystem>("O2 glow");
                lab.EffectsCamera = stick.EffectsCamera = Hidden("Effects camera");
                stick.LanguageManager = Make<ExperimentLanguageManager>("Language manager");
                // English is selected, so the reset button appears on EnglishUI's canvas and not
                // on ArabicUI's.
                stick.LanguageManager.CurrentLanguage = LanguageType.English;
            });
            EngineLoop.Step();
            return lab;
        }

        /// <summary>
        /// Creates an inactive object, used for every copy or view that a script later switches on.
        /// </summary>
        static GameObject Hidden(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Sends a collision, then runs the loop for the given number of seconds; 0 checks only
        /// what the collision does at once.
        /// </summary>
        public void Bring(GameObject tool, GameObject to, float seconds)
        {
            EngineLoop.Collide(tool, to);
            EngineLoop.Run(seconds);
        }
    }

    static string Clip(GameObject go) { return go.GetComponent<Animation>().LastPlayed; }

    [Fact]
    public void ElectrodesWaterTubesAndAcidGoIntoThePoolStepByStep()
    {
        var lab = Scene.Build();
        lab.Bring(lab.Anode, lab.Pool, 4f);
        Assert.Equal("Anode Anim", Clip(lab.Anode));
        Assert.True(lab.AnodeReference.activeSelf);
        Assert.False(lab.Anode.activeSelf);
        lab.Bring(lab.Cathode, lab.Pool, 4f);
        Assert.Equal("Cathode Anim", Clip(lab.Cathode));
        Assert.True(lab.CathodeReference.activeSelf);

        // The mouse stays held down for both pours. In the wrong-step test, the same collision at
        // step 2 without MouseDown records no clip.
        EngineLoop.MouseDown(lab.Bottle);
        lab.Bring(lab.Bottle, lab.RightTube, 8.5f);
        Assert.Equal("WaterBottleRightTestTube Anim", Clip(lab.Bottle));
        Assert.True(lab.RightStream.isPlaying && lab.RightTubeLiquid.activeSelf);
        lab.Bring(lab.Bottle, lab.LeftTube, 8.5f);
        Assert.Equal("WaterBottleLeftTestTube Anim", Clip(lab.Bottle));
        Assert.True(lab.LeftTubeLiquid.activeSelf);
        EngineLoop.MouseUp();

        lab.Bring(lab.RightTube, lab.Pool, 3f);
        Assert.Equal("RightTestTubeWaterPool Anim", Clip(lab.RightTube));
        Assert.True(lab.RightTubeReference.activeSelf && !lab.RightTube.activeSelf);
        lab.Bring(lab.LeftTube, lab.Pool, 3.5f);
        Assert.True(lab.LeftTubeReference.activeSelf && !lab.LeftTube.activeSelf);

        // The cap is clicked off before the dropper reaches the acid. The counter ends at 8 with
        // no step running, ready for the power supply.
        EngineLoop.Click(lab.AcidCap);
        lab.Bring(lab.Dropper, lab.AcidBottle, 4f);
        Assert.Equal("Dropper Anim", Clip(lab.Dropper));
        lab.Bring(lab.Dropper, lab.Pool, 5f);
        Assert.Equal("DropperWaterPool Anim", Clip(lab.Dropper));
        Assert.True(lab.Acid.isPlaying);
        Assert.Equal(8, lab.Steps.CurrentStep);
        Assert.False(lab.Steps.IsCurrentStepRunning());
    }

    [Fact]
    public void ThePowerSupplyViewSwitchAndVoltageStartTheElectrolysis()
    {
        var lab = Scene.Build();
        lab.Steps.CurrentStep = 8;
        // From step 8, the click opens the power-supply view and hides the player view, canvas and
        // tip. The switch, once hovered and clicked, turns to 345 degrees on x.
        EngineLoop.Click(lab.PowerSupply);
        Assert.True(lab.PowerCamera.activeSelf && lab.PowerCanvas.activeSelf);
        Assert.False(lab.PlayerCamera.activeSelf || lab.Canvas.activeSelf || lab.Tip.activeSelf);
        Assert.False(lab.PowerSupply.GetComponent<CursorIcon>().callme);
        EngineLoop.MouseOver(lab.Switch);
        EngineLoop.Click(lab.Switch);
        Assert.Equal(345f, lab.Switch.transform.eulerAngles.x, 1);
        EngineLoop.Trigger(lab.Knob, lab.Controller);

        // Return plays "CanvasExit", restores the player view and leaves step 11 running. From
        // there the gases view opens at +3 s, the labels and pause button at +4 s, and the pause
        // button hides at +20 s. The left carrier tube appears at +25 s and the right at +32 s,
        // when the step becomes 12 and stops running.
        lab.Return.Press();
        Assert.Equal("CanvasExit", Clip(lab.Return.gameObject));
        Assert.True(lab.PlayerCamera.activeSelf && lab.Canvas.activeSelf && lab.Tip.activeSelf);
        Assert.False(lab.PowerCamera.activeSelf);
        Assert.Equal(11, lab.Steps.CurrentStep);
        Assert.True(lab.Steps.IsCurrentStepRunning());
        EngineLoop.Run(3f);
        Assert.True(lab.GasesCamera.activeSelf && lab.Bubbles.isPlaying && lab.RightLiquid.activeSelf);
        EngineLoop.Run(1f);
        Assert.True(lab.RightLabel.activeSelf && lab.LeftLabel.activeSelf && lab.PauseButton.activeSelf);
        EngineLoop.Run(16f);
        Assert.Equal("HideFreezeButton", lab.PauseButton.GetComponent<Animator>().CurrentState);
        Assert.False(lab.GasesCamera.activeSelf);
        EngineLoop.Run(5f);
        Assert.True(lab.LeftOnCarrier.activeSelf);
        Assert.False(lab.RightOnCarrier.activeSelf);
        EngineLoop.Run(7f);
        Assert.True(lab.RightOnCarrier.activeSelf);
        Assert.Equal(12, lab.Steps.CurrentStep);
        Assert.False(lab.Steps.IsCurrentStepRunning());
    }

    [Fact]
    public void TheLitStickPopsTheHydrogenAndRelightsInTheOxygenThenTheResetButtonShows()
    {
        // Two shells are built so the test can show that only the English one gets the reset
        // button.
        var english = ShellTests.BuildShell(typeof(MainUIManagerEnglish));
        var arabic = ShellTests.BuildShell(typeof(MainUIManagerAnimator));
        var lab = Scene.Build();
        lab.Stick.EnglishUI = english;
        lab.Stick.ArabicUI = arabic;
        lab.Steps.CurrentStep = 12;
        // At step 12, bringing the stick before the burner is clicked plays nothing. After the
        // click, the stick catches fire and the burner's stop_action is set, and 1 s later the
        // step is 13 and stop_action is cleared.
        lab.Bring(lab.Stick.gameObject, lab.Burner.gameObject, 0f);
        Assert.Null(Clip(lab.Stick.gameObject));
        EngineLoop.Click(lab.Burner.gameObject);
        lab.Bring(lab.Stick.gameObject, lab.Burner.gameObject, 2f);
        Assert.Equal("Wood Stick Fire Anim", Clip(lab.Stick.gameObject));
        Assert.True(lab.Stick.Fire.isPlaying && lab.Burner.stop_action);
        EngineLoop.Run(1f);
        Assert.Equal(13, lab.Steps.CurrentStep);
        Assert.False(lab.Burner.stop_action);

        lab.Bring(lab.Stick.gameObject, lab.RightTube, 0f);
        Assert.Equal("RightTestTubeReference_CAP", Clip(lab.RightCap));
        Assert.Equal("Wood Stick RightTestTube H2 Effect", Clip(lab.Stick.gameObject));
        // The H2 and O2 effects start when OnH2Effect or OnO2Effect is called by name. After the
        // H2 effect, 22 s pass before step 14 and before the effects camera closes.
        EngineLoop.Call(lab.Stick, "OnH2Effect", null);
        Assert.True(lab.Stick.H2Effect.isPlaying && lab.EffectsCamera.activeSelf);
        EngineLoop.Run(22f);
        Assert.Equal(14, lab.Steps.CurrentStep);
        Assert.False(lab.EffectsCamera.activeSelf);

        lab.Bring(lab.Stick.gameObject, lab.LeftTube, 0f);
        Assert.Equal("LeftTestTubeReference_CAP", Clip(lab.LeftCap));
        EngineLoop.Call(lab.Stick, "OnO2Effect", null);
        Assert.Equal("IncreaseFire", Clip(lab.Flame));
        // After the O2 test, the reset canvas is still hidden at 21.9 s and shown at 22.0 s, when
        // the step becomes 15.
        EngineLoop.Run(21.9f);
        Assert.False(english.ResetButtonCanvas.activeSelf);
        EngineLoop.Run(0.1f);
        Assert.Equal(15, lab.Steps.CurrentStep);
        Assert.True(english.ResetButtonCanvas.activeSelf);
        Assert.False(arabic.ResetButtonCanvas.activeSelf);
    }

    [Fact]
    public void DraggingTurnsTheFocusObjectFromStepNineOn()
    {
        var lab = Scene.Build();
        lab.Steps.CurrentStep = 8;
        // At step 8 the held mouse moves nothing. After the counter is set to 9, two loop steps
        // with Mouse X at 2 turn the object from 0 to 340 degrees, a change of −20. The UI copy
        // ends at the same angle after the mouse is released.
        EngineLoop.MouseDown(lab.Focus);
        Input.SetAxis("Mouse X", 2f);
        EngineLoop.Step();
        Assert.Equal(0f, lab.FocusObject.transform.eulerAngles.y, 3);
        lab.Steps.CurrentStep = 9;
        EngineLoop.Step(2);
        Assert.Equal(340f, lab.FocusObject.transform.eulerAngles.y, 1);
        Input.SetAxis("Mouse X", 0f);
        EngineLoop.Step();
        EngineLoop.MouseUp();
        Assert.Equal(340f, lab.FocusUI.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void ToolsAndPowerSupplyControlsAtTheWrongStepWhileAStepRunsOrUndraggedDoNothing()
    {
        var lab = Scene.Build();
        // Wrong-order and repeated inputs: the cathode is refused at step 0. The second anode
        // collision comes 1 s into the first one's run, so only one clip is played and the counter
        // reaches only 1.
        lab.Bring(lab.Cathode, lab.Pool, 4f);
        Assert.Null(Clip(lab.Cathode));
        lab.Bring(lab.Anode, lab.Pool, 1f);
        lab.Bring(lab.Anode, lab.Pool, 3f);
        Assert.Single(lab.Anode.GetComponent<Animation>().Played);
        Assert.Equal(1, lab.Steps.CurrentStep);

        lab.Steps.CurrentStep = 2;
        lab.Bring(lab.Bottle, lab.RightTube, 8.5f);
        Assert.Null(Clip(lab.Bottle));
        lab.Steps.CurrentStep = 6;
        lab.Bring(lab.Dropper, lab.AcidBottle, 4f);
        Assert.Null(Clip(lab.Dropper));
        Assert.Equal(6, lab.Steps.CurrentStep);

        // At step 7 the power supply will not open. At step 8, without its view open, the switch
        // and knob leave the counter at 8. At step 9, calling UIExist directly neither plays
        // "CanvasExit" nor starts a step.
        lab.Steps.CurrentStep = 7;
        EngineLoop.Click(lab.PowerSupply);
        Assert.False(lab.PowerCamera.activeSelf);
        lab.Steps.CurrentStep = 8;
        EngineLoop.MouseOver(lab.Switch);
        EngineLoop.Click(lab.Switch);
        EngineLoop.Trigger(lab.Knob, lab.Controller);
        Assert.Equal(8, lab.Steps.CurrentStep);
        lab.Steps.CurrentStep = 9;
        lab.PowerSupply.GetComponent<OnClickPowerSupply>().UIExist();
        Assert.Equal(9, lab.Steps.CurrentStep);
        Assert.Null(Clip(lab.Return.gameObject));
        Assert.False(lab.Steps.IsCurrentStepRunning());
    }
}
