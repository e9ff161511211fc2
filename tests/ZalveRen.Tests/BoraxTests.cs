/*
 * Builds the borax heating bench in code (balance, crucible, spoon and borax jar, oven with its
 * control panel, and cooler) and checks each stage of the experiment through EngineLoop clicks,
 * collisions, button presses and timed runs. BuildLab sets the step counter before the first
 * frame, so a test can begin at its own stage: weighing and taring the empty crucible (steps 0 to
 * 3), adding borax (to 5), heating at 130 for 30 minutes (to 9), cooling (to 11) and reweighing
 * (to 13). Other tests cover wrong oven settings leading to the explosion, the panel's display
 * rules, and tools used outside their step.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class BoraxTests : EngineTest
{
    /// <summary>
    /// Holds the objects the tests act on; Switch is kept only here, since the panel has no field
    /// for it.
    /// </summary>
    class Scene
    {
        public ExperimentStepManager Steps;
        public CupScript Cup;
        public BalanceScript Balance;
        public SpoonScript Spoon;
        public GameObject BoraxJar;
        public OvenScript Oven;
        public CoolerScript Cooler;
        public ControlPanelScript Panel;
        public Button Up, Down, Switch, Reset, Power;
    }

    static GameObject Hidden(string name, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.SetActive(false);
        return go;
    }
    /// <summary>
    /// The listener calls the panel handler directly, so pressing the button in a test needs no
    /// other wiring.
    /// </summary>
    static Button Wired(string name, UnityAction action)
    {
        var b = Make<Button>(name);
        b.onClick.AddListener(action);
        return b;
    }

    /// <summary>
    /// The step is set after the objects exist but before the first EngineLoop.Step, so the
    /// scripts' first frame already sees the chosen stage.
    /// </summary>
    static Scene BuildLab(int step = 0)
    {
        var lab = new Scene();
        EngineLoop.Build(() =>
        {
            lab.Steps = Lab.StepManager();
            Lab.MainCamera(new Vector3(0f, 0f, -10f));
            // One hidden canvas is shared by balance, crucible and spoon; the tests check it
            // through Cup.CupCanvas as the crucible moves on and off the balance.
            var cupCanvas = Hidden("CupCanvas");

            var b = lab.Balance = new GameObject("Balance", typeof(BoxCollider)) { tag = "Balance" }.AddComponent<BalanceScript>();
            b.CupCanvas = cupCanvas;
            b.Speed = 5000f; b.Speed2 = 500f;
            // The whole part and the thousandths together give the reading: 12 and 500 show as
            // "12.500", and after cooling 0 and 530 show as "0.530".
            b.CrusableWeight = 12; b.CrusableWeightDiv = 500;
            b.CrusableWeightAfterCooling = 0; b.CrusableWeightDivAfterCooling = 530;
            b.DigitalBalanceText = Make<TextMeshPro>("BalanceDisplay");
            b.CupDigitalBalanceText = Make<TextMeshProUGUI>("CupDisplay");
            b.CursableWeightText = Make<TMP_InputField>("CrucibleWeight");
            b.BoraxleWeightText = Make<TMP_InputField>("BoraxWeight");
            // The tests' typed values reach the balance's recording handlers through these
            // end-of-edit listeners.
            b.CursableWeightText.onEndEdit.AddListener(_ => b.OnCursableWieghtRecord());
            b.BoraxleWeightText.onEndEdit.AddListener(_ => b.OnBoraxWieghtRecord());
            b.WrongValue1 = Hidden("Wrong1");
            b.WrongValue2 = Hidden("Wrong2");

            var cup = lab.Cup = new GameObject("Crucible", typeof(BoxCollider), typeof(Rigidbody), typeof(Outline), typeof(MouseTarget2D)) { tag = "Cup" }.AddComponent<CupScript>();
            cup.CupBalanceTransform = new GameObject("OnBalance").transform;
            // The crucible snaps to these positions; the tests check them after placing it on the
            // balance and in the oven, and the cooler's position below.
            cup.CupBalanceTransform.position = new Vector3(-2f, 0.5f, 0f);
            cup.CupOvenTransform = new GameObject("InOven").transform;
            cup.CupOvenTransform.position = new Vector3(3f, 1f, 0f);
            cup.OvenDoorAnim = Make<Animation>("OvenDoor");
            // The door's OutLineManagerS is what the explosion test expects to be turned off.
            cup.OvenDoorAnim.gameObject.AddComponent<OutLineManagerS>();
            new GameObject("DoorOutline", typeof(Outline1)).transform.SetParent(cup.OvenDoorAnim.transform);
            cup.BalanceScript = b;
            cup.CupCanvas = cupCanvas;
            b.Cup = cup.gameObject;

            var spoon = lab.Spoon = new GameObject("Spoon", typeof(BoxCollider), typeof(Animation)).AddComponent<SpoonScript>();
            spoon.BoraxSphere = Hidden("BoraxSphere");
            spoon.Borax_PS = Make<ParticleSystem>("BoraxFalling");
            spoon.BalanceScript = b;
            spoon.Cup = cup.gameObject;
            spoon.CupWeightCanvas = cupCanvas;
            lab.BoraxJar = new GameObject("Borax", typeof(BoxCollider)) { tag = "Borax" };

            var p = lab.Panel = Make<ControlPanelScript>("ControlPanel");
            // Panel and crucible share one camera object, so the heating test sees it whichever
            // script turns it on.
            p.ControlPanelCamera = cup.ControlPanelCamera = Hidden("ControlPanelCam", typeof(Cinemachine.CinemachineVirtualCamera));
            p.ExplosionCamera = Hidden("ExplosionCam", typeof(Cinemachine.CinemachineVirtualCamera), typeof(Animation));
            // Both particle fields point at one system, which the explosion test checks through
            // Explosion.
            p.Explosion_PS = p.Explosion = Make<ParticleSystem>("Explosion");
            p.TempImage = new GameObject("TempImage"); p.DegreesImage = new GameObject("Degrees");
            p.TimeImage = Hidden("TimeImage"); p.WarningSign = Hidden("WarningSign");
            p.TempText = Make<TextMeshPro>("TempText"); p.TimeText = Make<TextMeshPro>("TimeText");
            p.Lamp = new GameObject("Lamp", typeof(MeshRenderer));
            // The heating test expects red to be 1 while the oven runs and this exact colour back
            // when it finishes.
            p.Lamp.GetComponent<MeshRenderer>().material.color = new Color(0f, 0.2f, 1f);
            p.SmallTimeAnimator = Make<Animator>("SmallTimer");
            p.SmallTimeScript = p.SmallTimeAnimator.gameObject.AddComponent<CounterDown>();
            p.SmallTimeScript.Anim = p.SmallTimeAnimator;
            p.SmallTimeText = Make<TextMeshPro>("SmallTimeText");
            // Up, Down and Reset act on the value selected by Switch (temperature or time); Power
            // tries to start the oven.
            p.UpButton = lab.Up = Wired("Up", p.OnIncreaseUpButton);
            p.DownButton = lab.Down = Wired("Down", p.OnDecreaseUpButton);
            p.ResetButton = lab.Reset = Wired("Reset", p.OnReset);
            p.PowerButton = lab.Power = Wired("Power", p.OnSwitchOn);
            lab.Switch = Wired("Switch", p.OnSwitchButtonRightAndLeft);
            p.OvenDoor = cup.OvenDoorAnim.gameObject;
            p.Warning = new GameObject("Warning", typeof(Animation));
            p.OutroImage = Hidden("Outro", typeof(VideoPlayer));
            p.TableCanvas = new GameObject("TableCanvas");

            var oven = lab.Oven = new GameObject("Oven", typeof(BoxCollider), typeof(Animation)) { tag = "Oven" }.AddComponent<OvenScript>();
            oven.DoorAnim = cup.OvenDoorAnim;
            oven.Cup = cup.gameObject;
            oven.ControlPanel = p;
            p.Oven = oven.gameObject;

            var cooler = lab.Cooler = new GameObject("Cooler", typeof(BoxCollider), typeof(Animation)).AddComponent<CoolerScript>();
            cooler.Cup = cup.gameObject;
            cooler.CupCoolerTransfrom = new GameObject("InCooler").transform;
            cooler.CupCoolerTransfrom.position = new Vector3(5f, 0f, 0f);
            cooler.CoolerTimerCanvas = Hidden("CoolerTimerCanvas");
            cooler.CoolerTimerText = Make<TextMeshPro>("CoolerTimerText");
        });
        // Chosen stage; a test starting at step 5, 7 or 9 skips the earlier stages.
        lab.Steps.CurrentStep = step;
        EngineLoop.Step();
        return lab;
    }

    /// <summary>
    /// Presses the button the given number of times in a row, with no frames in between.
    /// </summary>
    static void Press(Button button, int times = 1) { for (int i = 0; i < times; i++) button.Press(); }
    static string Display(Scene lab) { return lab.Balance.DigitalBalanceText.text; }

    /// <summary>
    /// Placing the crucible snaps it to the balance and shows the canvas; after 5 frames the
    /// display reads "0.500" and counts up until StartIncreaseValue clears, allowed up to 500
    /// frames. "12.49" is refused and step 1 kept, "12.500" is accepted with the field locked, and
    /// taring gives step 3 and "0.000".
    /// </summary>
    [Fact]
    public void WeighingTheEmptyCrucibleRecordsTheReadingShownThenTares()
    {
        var lab = BuildLab();
        EngineLoop.Collide(lab.Cup.gameObject, lab.Balance.gameObject);
        Assert.Equal(new Vector3(-2f, 0.5f, 0f), lab.Cup.transform.position);
        Assert.True(lab.Cup.CupCanvas.activeSelf);
        EngineLoop.Step(5);
        Assert.Equal("0.500", Display(lab));
        Assert.True(EngineLoop.RunUntil(() => !lab.Balance.StartIncreaseValue, 500));
        EngineLoop.Step();
        Assert.Equal("12.500", Display(lab));
        Assert.Equal("12.500", lab.Balance.CupDigitalBalanceText.text);

        lab.Balance.CursableWeightText.Type("12.49");
        Assert.True(lab.Balance.WrongValue1.activeSelf);
        Assert.Equal(1, lab.Steps.CurrentStep);
        lab.Balance.CursableWeightText.Type("12.500");
        Assert.Equal(2, lab.Steps.CurrentStep);
        Assert.False(lab.Balance.WrongValue1.activeSelf || lab.Balance.CursableWeightText.interactable);

        lab.Balance.OnModeClick();
        EngineLoop.Step();
        Assert.Equal(3, lab.Steps.CurrentStep);
        Assert.Equal("0.000", Display(lab));
    }

    [Fact]
    public void TheSpoonAddsBoraxAndTheBalanceCountsUpItsWeight()
    {
        var lab = BuildLab(3);
        var spoonAnim = lab.Spoon.GetComponent<Animation>();
        EngineLoop.Collide(lab.Spoon.gameObject, lab.BoraxJar);
        Assert.Equal("SpoonGetBorax Anim", spoonAnim.LastPlayed);
        // Called by name on the spoon, since collisions alone do not run it here; it shows the
        // borax sphere, and OnSpoonDropBorax below hides it.
        EngineLoop.Call(lab.Spoon, "OnSpoonEnterBorax", null);
        Assert.True(lab.Spoon.BoraxSphere.activeSelf);
        EngineLoop.Run(2f);
        lab.Cup.CupCanvas.SetActive(true);
        EngineLoop.Collide(lab.Spoon.gameObject, lab.Cup.gameObject);
        Assert.Equal("SpoonDropBorax Anim", spoonAnim.LastPlayed);
        EngineLoop.Call(lab.Spoon, "OnSpoonDropBorax", null);
        Assert.False(lab.Spoon.BoraxSphere.activeSelf);
        EngineLoop.Run(2.1f);
        Assert.True(lab.Spoon.Borax_PS.isPlaying);
        // The second touch plays no clip (the final count is two); after 3 s the display reads
        // "1.000", and 4 s later the stage ends at step 5 with the canvas hidden, the crucible
        // draggable and the balance tared.
        EngineLoop.Collide(lab.Spoon.gameObject, lab.Cup.gameObject);
        EngineLoop.Run(3f);
        Assert.Equal("1.000", Display(lab));
        EngineLoop.Run(4f);
        Assert.Equal(5, lab.Steps.CurrentStep);
        Assert.False(lab.Cup.CupCanvas.activeSelf);
        Assert.True(lab.Cup.GetComponent<MouseTarget2D>().enabled);
        Assert.Equal("0.000", Display(lab));
        Assert.Equal(2, spoonAnim.Played.Count);
    }

    /// <summary>
    /// Opening the oven and putting the crucible in closes the door after 1 s and brings the panel
    /// camera 3 s later; 13 presses reach 130.00 and 30 time presses 30:00, one ten-degree or
    /// one-minute step each.
    /// </summary>
    [Fact]
    public void HeatingAt130For30MinutesInTheOvenThenTakingTheCrucibleOut()
    {
        var lab = BuildLab(5);
        EngineLoop.Click(lab.Oven.gameObject);
        Assert.Equal("OvenDoor", lab.Oven.DoorAnim.LastPlayed);
        EngineLoop.Run(2f);

        EngineLoop.Collide(lab.Cup.gameObject, lab.Oven.gameObject);
        Assert.Equal(new Vector3(3f, 1f, 0f), lab.Cup.transform.position);
        EngineLoop.Run(1f);
        Assert.Equal("OvenDoorClose Anim", lab.Oven.DoorAnim.LastPlayed);
        EngineLoop.Run(3f);
        Assert.True(lab.Panel.ControlPanelCamera.activeSelf);

        Press(lab.Up, 13);
        Assert.Equal("130.00", lab.Panel.TempText.text);
        Press(lab.Switch);
        Press(lab.Up, 30);
        Assert.Equal("30:00", lab.Panel.TimeText.text);
        // Power at 130 and 30:00 starts the run at step 8 and turns the lamp red; once it runs Up
        // no longer changes the time, and a click on the oven keeps the door closed.
        Press(lab.Power);
        Assert.Equal(8, lab.Steps.CurrentStep);
        Assert.Equal(1f, lab.Panel.Lamp.GetComponent<MeshRenderer>().material.color.r);
        Assert.Equal("30:59", lab.Panel.SmallTimeText.text);
        Press(lab.Up);
        Assert.Equal("30:00", lab.Panel.TimeText.text);
        EngineLoop.Run(59.5f);
        Assert.Equal("29:59", lab.Panel.SmallTimeText.text);

        EngineLoop.Click(lab.Oven.gameObject);
        Assert.Equal("OvenDoorClose Anim", lab.Oven.DoorAnim.LastPlayed);
        // Waits up to 90000 frames for the countdown to end: timer at "00:00", camera off,
        // StartTimer cleared and the lamp colour restored; opening the door then hands back the
        // crucible at step 9.
        Assert.True(EngineLoop.RunUntil(() => lab.Panel.Finished, 90000));
        Assert.Equal("00:00", lab.Panel.SmallTimeText.text);
        Assert.False(lab.Panel.ControlPanelCamera.activeSelf || lab.Panel.SmallTimeAnimator.GetBool("StartTimer"));
        Assert.Equal(new Color(0f, 0.2f, 1f), lab.Panel.Lamp.GetComponent<MeshRenderer>().material.color);

        EngineLoop.Click(lab.Oven.gameObject);
        Assert.Equal("OvenDoor", lab.Oven.DoorAnim.LastPlayed);
        EngineLoop.Run(4f);
        Assert.True(lab.Cup.GetComponent<MouseTarget2D>().enabled);
        Assert.Equal(9, lab.Steps.CurrentStep);
    }

    /// <summary>
    /// Power is refused first at 120 for 30 minutes, then at 130 for 31 minutes, leaving step 7
    /// with Power still usable.
    /// </summary>
    [Fact]
    public void TheOvenStartsOnlyAt130For30MinutesOrExplodesAt999()
    {
        var lab = BuildLab(7);
        Press(lab.Up, 12);
        Press(lab.Switch);
        Press(lab.Up, 30);
        Press(lab.Power);
        Press(lab.Up);
        Press(lab.Switch);
        Press(lab.Up);
        Press(lab.Power);
        Assert.Equal(7, lab.Steps.CurrentStep);
        Assert.True(lab.Power.interactable);

        // A hundred more presses from 130 take the temperature to the case the test name gives as
        // 999; Power then disables itself, hides the table canvas and door outline and plays the
        // warning, with the explosion camera at 5.1 s, the shaking, explosion and Death clip 3.5 s
        // later, and the outro video 2 s after that.
        Press(lab.Up, 100);
        Press(lab.Power);
        Assert.Equal(7, lab.Steps.CurrentStep);
        Assert.False(lab.Power.interactable);
        Assert.False(lab.Panel.TableCanvas.activeSelf || lab.Panel.OvenDoor.GetComponent<OutLineManagerS>().enabled);
        Assert.Equal("Warning Anim", lab.Panel.Warning.GetComponent<Animation>().LastPlayed);
        EngineLoop.Run(5.1f);
        Assert.True(lab.Panel.ExplosionCamera.activeSelf);
        EngineLoop.Run(3.5f);
        Assert.Equal("OvenShaking", lab.Oven.GetComponent<Animation>().LastPlayed);
        Assert.True(lab.Panel.Explosion.isPlaying);
        Assert.Equal("Death Anim", lab.Panel.ExplosionCamera.GetComponent<Animation>().LastPlayed);
        EngineLoop.Run(2f);
        Assert.True(lab.Panel.OutroImage.activeSelf && lab.Panel.OutroImage.GetComponent<VideoPlayer>().isPlaying);
    }

    /// <summary>
    /// 390.00 shows no warning and one press more does; two presses down to 380 clear it. Switch
    /// shows the time image and hides the temperature ones, and Down at 00:00 stays there.
    /// </summary>
    [Fact]
    public void ThePanelShowsTemperatureAndTimeWithTheWarningAbove390()
    {
        var lab = BuildLab(6);
        Press(lab.Up, 39);
        Assert.Equal("390.00", lab.Panel.TempText.text);
        Assert.False(lab.Panel.WarningSign.activeSelf);
        Press(lab.Up);
        Assert.True(lab.Panel.WarningSign.activeSelf);
        Press(lab.Down, 2);
        Assert.False(lab.Panel.WarningSign.activeSelf);
        Press(lab.Switch);
        Assert.True(lab.Panel.TimeImage.activeSelf);
        Assert.False(lab.Panel.TempImage.activeSelf || lab.Panel.DegreesImage.activeSelf);
        Press(lab.Down);
        Assert.Equal("00:00", lab.Panel.TimeText.text);
        Press(lab.Up, 12);
        Assert.Equal("12:00", lab.Panel.TimeText.text);
        // Reset clears only the value Switch has selected: time first, keeping 380.00, then
        // temperature; Power with both at zero is not refused, the button stays usable.
        Press(lab.Reset);
        Assert.Equal("00:00", lab.Panel.TimeText.text);
        Assert.Equal("380.00", lab.Panel.TempText.text);
        Press(lab.Switch);
        Press(lab.Reset);
        Assert.Equal("00.00", lab.Panel.TempText.text);
        Press(lab.Power);
        Assert.True(lab.Power.interactable);
    }

    /// <summary>
    /// Starts at step 9; after two clicks the last clip is CoolerOpen. The crucible snaps into the
    /// cooler and its timer shows; 3.1 s later the door closes with "00:19", and 20 s later the
    /// timer reads "00:00" at step 10.
    /// </summary>
    [Fact]
    public void CoolingCountsDownThenTheNewReadingIsRecorded()
    {
        var lab = BuildLab(9);
        var coolerAnim = lab.Cooler.GetComponent<Animation>();
        EngineLoop.Click(lab.Cooler.gameObject);
        EngineLoop.Click(lab.Cooler.gameObject);
        Assert.Equal("CoolerOpen Anim", coolerAnim.LastPlayed);
        EngineLoop.Run(2f);
        EngineLoop.Collide(lab.Cup.gameObject, lab.Cooler.gameObject);
        Assert.Equal(new Vector3(5f, 0f, 0f), lab.Cup.transform.position);
        Assert.True(lab.Cooler.CoolerTimerCanvas.activeSelf);
        EngineLoop.Run(3.1f);
        Assert.Equal("CoolerClose Anim", coolerAnim.LastPlayed);
        Assert.Equal("00:19", lab.Cooler.CoolerTimerText.text);
        EngineLoop.Run(20f);
        Assert.Equal("00:00", lab.Cooler.CoolerTimerText.text);
        Assert.Equal(10, lab.Steps.CurrentStep);
        // 4 s more gives step 11 with the crucible draggable and the timer hidden; back on the
        // balance the reading after 2 frames is "0.530", from the after-cooling weight set in
        // BuildLab.
        EngineLoop.Run(4f);
        Assert.Equal(11, lab.Steps.CurrentStep);
        Assert.True(lab.Cup.GetComponent<MouseTarget2D>().enabled);
        Assert.False(lab.Cooler.CoolerTimerCanvas.activeSelf);

        EngineLoop.Collide(lab.Cup.gameObject, lab.Balance.gameObject);
        EngineLoop.Step(2);
        Assert.Equal("0.530", Display(lab));
        // The test holds that "0.53" is refused although it is the same number, and only the text
        // as shown, "0.530", is accepted and moves to step 13.
        lab.Balance.BoraxleWeightText.Type("0.53");
        Assert.True(lab.Balance.WrongValue2.activeSelf);
        lab.Balance.BoraxleWeightText.Type("0.530");
        Assert.Equal(13, lab.Steps.CurrentStep);
        Assert.False(lab.Balance.WrongValue2.activeSelf || lab.Cup.CupCanvas.activeSelf || lab.Balance.BoraxleWeightText.interactable);
    }

    /// <summary>
    /// At step 2 taring, placing the crucible, taking borax, clicking cooler and oven and typing a
    /// borax weight all leave the step, canvas, warning and clips unchanged, even after 3 s.
    /// </summary>
    [Fact]
    public void ReadingsAndToolsOutOfTheirStepChangeNothing()
    {
        var lab = BuildLab(2);
        lab.Balance.OnModeClick();
        Assert.Equal(2, lab.Steps.CurrentStep);
        EngineLoop.Collide(lab.Cup.gameObject, lab.Balance.gameObject);
        EngineLoop.Collide(lab.Spoon.gameObject, lab.BoraxJar);
        EngineLoop.Click(lab.Cooler.gameObject);
        EngineLoop.Click(lab.Oven.gameObject);
        lab.Balance.BoraxleWeightText.Type("0.000");
        EngineLoop.Run(3f);
        Assert.Equal(2, lab.Steps.CurrentStep);
        Assert.False(lab.Cup.CupCanvas.activeSelf || lab.Balance.WrongValue2.activeSelf);
        Assert.Empty(lab.Spoon.GetComponent<Animation>().Played);
        Assert.Empty(lab.Oven.DoorAnim.Played);
    }
}
