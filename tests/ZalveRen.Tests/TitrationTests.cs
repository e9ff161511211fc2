/*
 * Drives the titration experiment scripts through a hand-built scene and checks which objects,
 * cameras, particle systems and animation clips each interaction turns on, and how far the step
 * counter moves. BuildScene creates every object that the pipette, phenol dropper, beaker and
 * stopcock scripts reference, assigns them to those scripts' public fields, and steps the engine
 * once before any test acts. Each test then sends clicks, collisions and timed runs through
 * EngineLoop. It reads back active flags, the last clip played and CurrentStep, starting either
 * from step 0 or from a later step to cover only part of the experiment.
 */
using LiquidVolumeFX;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitrationTests : EngineTest
{
    /// <summary>
    /// Shared by BuildScene and the tests, and replaced on every build, so each test sees only the
    /// objects of its own scene.
    /// </summary>
    ExperimentStepManager steps;
    GameObject naoh, hcl, burette, beakerSlot, volumeDialog, error, buretteCamera, buretteLiquid, beakerLiquid, views;
    TakeOff naohCap, hclCap;
    TMP_InputField volume;
    Button ok;
    Pipette_TiturationExp pipette;
    Phenol_TiturationExp dropper;
    Beaker_TiturationExp beaker;
    Rotator_TiturationExp stopcock;

    /// <summary>
    /// The step argument is handed to Lab.StepManager as the starting step: 0 covers the pipette
    /// work, 2 the burette and beaker filling, and 8 the beaker sitting under the burette.
    /// </summary>
    void BuildScene(int step)
    {
        EngineLoop.Build(() =>
        {
            steps = Lab.StepManager(step);
            naoh = Lab.Thing("NaOH Bottle", "NaOH");
            hcl = Lab.Thing("HCL Bottle", "HCL");
            // The two caps get different newpos offsets, and the pipette later receives both their
            // TakeOff scripts and their BoxColliders.
            naohCap = Lab.Thing("NaOH Cap").AddComponent<TakeOff>();
            naohCap.newpos = new Vector3(-1f, 0f, 0f);
            hclCap = Lab.Thing("HCL Cap").AddComponent<TakeOff>();
            hclCap.newpos = new Vector3(1f, 0f, 0f);
            burette = Lab.Thing("Burette", "Burette", new Vector3(0f, 2f, 0f));
            buretteLiquid = new GameObject("Burette Liquid");
            // 0.66 is the starting level that the drop test expects to fall to 0.652, 0.645 and
            // then 0.635.
            buretteLiquid.AddComponent<LiquidVolume>().level = 0.66f;
            buretteLiquid.SetActive(false);
            beakerSlot = Lab.Thing("Under Burette", "BuretteBeakerPosition", new Vector3(0f, 1f, 0f));

            // The input field and OK button are children of the dialog, and the dialog starts
            // hidden, so the volume prompt only appears when the pipette dips into an open bottle.
            volumeDialog = new GameObject("Volume Canvas");
            volume = new GameObject("Volume").AddComponent<TMP_InputField>();
            volume.transform.SetParent(volumeDialog.transform);
            ok = new GameObject("OK").AddComponent<Button>();
            ok.transform.SetParent(volumeDialog.transform);
            error = new GameObject("Error Message");
            error.AddComponent<Animation>();
            error.SetActive(false);
            volumeDialog.SetActive(false);
            buretteCamera = new GameObject("Fill Burette Camera");
            buretteCamera.SetActive(false);

            // The tag is kept as "Breaker". The beaker's drag target starts disabled, and the
            // tests expect it to become enabled only after the phenol mixing finishes.
            beaker = Lab.Thing("Beaker", "Breaker", new Vector3(2f, 0f, 0f)).AddComponent<Beaker_TiturationExp>();
            beaker.gameObject.AddComponent<Animation>();
            beaker.gameObject.AddComponent<MouseTarget2D>().enabled = false;
            // BuretteTransform is the slot whose position the beaker takes once it is dropped
            // under the burette, as the step-8 assertion checks.
            beaker.BuretteTransform = beakerSlot.transform;
            beakerLiquid = new GameObject("Beaker Liquid");
            beakerLiquid.AddComponent<Animation>();
            beakerLiquid.transform.SetParent(beaker.transform);
            beakerLiquid.SetActive(false);
            views = new GameObject("View Buttons");
            views.SetActive(false);
            beaker.Canvas = views;
            beaker.DropCamera = new GameObject("Drop Camera");
            beaker.DropCamera.SetActive(false);
            beaker.TitrateCamera = new GameObject("Titrate Camera");
            beaker.TitrateCamera.SetActive(false);

            pipette = Lab.Thing("Pipette").AddComponent<Pipette_TiturationExp>();
            pipette.gameObject.AddComponent<Animation>();
            pipette.gameObject.AddComponent<MouseTarget2D>();
            pipette.Canvas = volumeDialog;
            pipette.FillValueInputField = volume;
            pipette.ErrorValueMessage = error;
            pipette.NaOH_CAP_TakeoffScript = naohCap;
            pipette.HCL_CAP_TakeoffScript = hclCap;
            pipette.NaOH_CAP_Collider = naohCap.GetComponent<BoxCollider>();
            pipette.HCL_CAP_Collider = hclCap.GetComponent<BoxCollider>();
            pipette.FillBuretteCamera = buretteCamera;
            pipette.BuretteLiquid = buretteLiquid;
            pipette.BeakerLiquid = beakerLiquid;
            pipette.NaOH_PS = new GameObject("NaOH Stream").AddComponent<ParticleSystem>();
            pipette.HCL_PS = new GameObject("HCL Stream").AddComponent<ParticleSystem>();
            // One listener serves both bottles. With it, "50" is the only accepted NaOH volume,
            // while "20" is accepted after dipping in HCl and plays Pipette_Fill_HCL.
            ok.onClick.AddListener(pipette.Fill_NaOH_Value);

            dropper = Lab.Thing("Phenol Dropper").AddComponent<Phenol_TiturationExp>();
            dropper.gameObject.AddComponent<Animation>();
            dropper.gameObject.AddComponent<MouseTarget2D>();
            dropper.Beaker = beaker.gameObject;
            dropper.Phenol_PS = new GameObject("Phenol Drops").AddComponent<ParticleSystem>();

            stopcock = Lab.Thing("Rotator").AddComponent<Rotator_TiturationExp>();
            stopcock.gameObject.AddComponent<Animation>();
            stopcock.BeakerScript = beaker;
            stopcock.BeakerLiquid = beakerLiquid;
            // The stopcock is given the LiquidVolume component itself, because the drop test reads
            // its level value directly.
            stopcock.BuretteLiquid = buretteLiquid.GetComponent<LiquidVolume>();
            stopcock.SingleDrop = new GameObject("Single Drop").AddComponent<ParticleSystem>();
        });
        EngineLoop.Step();
    }

    void EnterVolume(string value)
    {
        volume.Type(value);
        ok.Press();
    }

    /// <summary>
    /// Returns the name of the last clip recorded by the Animation component on the same object, or
    /// whatever that component holds if nothing has played yet.
    /// </summary>
    static string Played(Component c) { return c.GetComponent<Animation>().LastPlayed; }

    [Fact]
    public void DippingInNaOHWithTheCapOffAsksTheVolumeAndOnlyFiftyFillsThePipette()
    {
        // With the cap clicked off, a dip opens the dialog after 1.1 seconds. "20" is rejected:
        // the field is cleared and the error popup plays. "50" closes both and plays the fill, and
        // 1.1 seconds later the step is 2 and the pipette can be dragged again.
        BuildScene(0);
        EngineLoop.Click(naohCap.gameObject);
        EngineLoop.Collide(pipette.gameObject, naoh);
        EngineLoop.Run(1.1f);
        Assert.True(volumeDialog.activeSelf);

        EnterVolume("20");
        Assert.Equal("", volume.text);
        Assert.True(error.activeSelf);
        Assert.Equal("ErrorMessagePopup", Played(error.transform));
        EnterVolume("50");
        Assert.False(volumeDialog.activeSelf || error.activeSelf);
        Assert.Equal("Pipette_Fill_NaOH", Played(pipette));
        EngineLoop.Run(1.1f);
        Assert.Equal(2, steps.CurrentStep);
        Assert.True(pipette.GetComponent<MouseTarget2D>().enabled);
    }

    [Fact]
    public void EachToolStepShowsItsLiquidAndMovesTheStepOn()
    {
        // Timeline from step 2: the burette camera appears 1.1 s after the pipette reaches the
        // burette, the liquid and NaOH stream 1 s later, and the camera is gone after 2 s more.
        // The HCl, beaker, phenol and slot actions then bring the counter to 8.
        BuildScene(2);
        EngineLoop.Collide(pipette.gameObject, burette);
        EngineLoop.Run(1.1f);
        Assert.True(buretteCamera.activeSelf);
        EngineLoop.Run(1f);
        Assert.True(buretteLiquid.activeSelf && pipette.NaOH_PS.isPlaying);
        EngineLoop.Run(2f);
        Assert.False(buretteCamera.activeSelf);

        EngineLoop.Click(hclCap.gameObject);
        EngineLoop.Collide(pipette.gameObject, hcl);
        EngineLoop.Run(1.1f);
        EnterVolume("20");
        EngineLoop.Run(1.1f);
        Assert.Equal("Pipette_Fill_HCL", Played(pipette));

        EngineLoop.Collide(pipette.gameObject, beaker.gameObject);
        EngineLoop.Run(3.1f);
        Assert.True(beakerLiquid.activeSelf && pipette.HCL_PS.isPlaying);

        EngineLoop.Collide(dropper.gameObject, beaker.gameObject);
        Assert.True(dropper.Phenol_PS.isPlaying);
        EngineLoop.Run(2.6f);
        Assert.Equal("SilicBeakerMix Anim", Played(beaker));
        EngineLoop.Run(4f);
        Assert.True(beaker.GetComponent<MouseTarget2D>().enabled);

        EngineLoop.Collide(beaker.gameObject, beakerSlot);
        Assert.Equal(8, steps.CurrentStep);
        Assert.Equal(beakerSlot.transform.position, beaker.transform.position);
        Assert.True(views.activeSelf);
        Assert.False(beaker.GetComponent<MouseTarget2D>().enabled);
    }

    [Fact]
    public void TheViewButtonsSwitchTheCameras()
    {
        BuildScene(8);
        beaker.GoDrop();
        Assert.True(beaker.DropCamera.activeSelf);
        beaker.GoTitrate();
        // While the drop view is open, GoTitrate does not turn on the titrate camera; only after
        // GoBack does the next GoTitrate switch it on and the drop camera off.
        Assert.False(beaker.TitrateCamera.activeSelf);
        beaker.GoBack();
        Assert.False(beaker.DropCamera.activeSelf);
        beaker.GoTitrate();
        Assert.True(beaker.TitrateCamera.activeSelf);
        Assert.False(beaker.DropCamera.activeSelf);
        beaker.GoBack();
        Assert.False(beaker.TitrateCamera.activeSelf || beaker.DropCamera.activeSelf);
    }

    [Fact]
    public void ThreeDropsLowerTheBuretteAndTurnTheBeakerPink()
    {
        BuildScene(8);
        buretteLiquid.SetActive(true);
        beakerLiquid.SetActive(true);
        var level = buretteLiquid.GetComponent<LiquidVolume>();
        // The click before GoDrop changes nothing: the level stays 0.66 and no drop plays.
        EngineLoop.Click(stopcock.gameObject);
        Assert.Equal(0.66f, level.level);
        Assert.False(stopcock.SingleDrop.isPlaying);

        beaker.GoDrop();
        var levels = new[] { 0.652f, 0.645f, 0.635f };
        // Each click after GoDrop opens the stopcock and releases one drop, and 2 s later the
        // level is lower: 0.66 to 0.652, then 0.645, then 0.635. After the third drop the beaker
        // liquid changes colour and the stopcock's collider is turned off.
        foreach (var expected in levels)
        {
            EngineLoop.Click(stopcock.gameObject);
            Assert.Equal("Rotator Open", Played(stopcock));
            Assert.True(stopcock.SingleDrop.isPlaying);
            EngineLoop.Run(2f);
            Assert.Equal(expected, level.level);
        }
        Assert.Equal("Beaker Lqiuid Change Color", Played(beakerLiquid.transform));
        Assert.False(stopcock.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void NothingHappensWithTheCapOnAtAnotherStepOrWhileAStepRuns()
    {
        BuildScene(0);
        // With the caps still on at step 0, dipping in NaOH opens no dialog, and reaching the
        // burette opens no camera.
        EngineLoop.Collide(pipette.gameObject, naoh);
        EngineLoop.Collide(pipette.gameObject, burette);
        EngineLoop.Run(1.1f);
        Assert.False(volumeDialog.activeSelf || buretteCamera.activeSelf);

        EngineLoop.Click(naohCap.gameObject);
        // The second dip arrives while the first is still running and is ignored, so only one dip
        // clip is recorded. After 1.1 s the step is 1, one short of the 2 that filling with 50
        // reaches.
        EngineLoop.Collide(pipette.gameObject, naoh);
        EngineLoop.Collide(pipette.gameObject, naoh);
        Assert.Equal(new[] { "Pipette_Dip_NaOH" }, pipette.GetComponent<Animation>().Played);
        EngineLoop.Run(1.1f);
        Assert.Equal(1, steps.CurrentStep);
    }
}
