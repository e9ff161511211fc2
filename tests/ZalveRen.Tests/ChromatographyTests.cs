using UnityEngine;
using Xunit;

public class ChromatographyTests : EngineTest
{
    /// <summary>The chromatography scene's objects, set as the scene sets them.</summary>
    class Lab
    {
        public ExperimentStepManager Steps;
        public GameObject Burette, HexaneBottle, Beaker;
        public SandPlateScript Sand;
        public WaterBeakerScript Hexane;
        public SilicBeakerScript Silica;
        public DropperScript Dropper;
        public TakeOff HexaneCap;
        public ValveScript Valve;
        public StepsAnimationControlChroma Panel;
        public WaterBottelScript WaterBottle;
        public MarkerScript Marker;
    }

    static GameObject Thing(string name, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.AddComponent<BoxCollider>();
        go.SetActive(active);
        return go;
    }

    static T Tool<T>(string name, string tag = "Untagged") where T : Component
    {
        var go = Thing(name, tag);
        go.AddComponent<Animation>();
        go.AddComponent<MouseTarget2D>();
        return go.AddComponent<T>();
    }

    static ParticleSystem Particles(string name) { return new GameObject(name).AddComponent<ParticleSystem>(); }

    static Lab Build(int step)
    {
        var lab = new Lab();
        EngineLoop.Build(() =>
        {
            Thing("Main Camera", "MainCamera").AddComponent<Camera>();
            lab.Steps = Make<ExperimentStepManager>("StepManager");
            lab.Steps.CurrentStep = step;
            lab.Burette = Thing("Burette", "Burette");
            lab.Beaker = Thing("Beaker", "Beaker");

            lab.Sand = Tool<SandPlateScript>("SandPlate");
            lab.Sand.SandParticleSystemBottom = Particles("SandBottomPS");
            lab.Sand.SandParticleSystemTop = Particles("SandTopPS");
            lab.Sand.BuretteSandPartBottom = Thing("SandBottom", active: false);
            lab.Sand.BuretteSandPartTop = Thing("SandTop", active: false);

            lab.Silica = Tool<SilicBeakerScript>("SilicBeaker", "SilicBeaker");
            lab.Silica.Liquid = Thing("SilicLiquid");
            lab.Silica.Liquid.AddComponent<Animation>();
            lab.Silica.Water_PS = Particles("SilicPS");
            lab.Silica.BuretteLiquid = Thing("BuretteSilicLiquid", active: false);

            lab.Hexane = Tool<WaterBeakerScript>("HexaneBeaker");
            lab.Hexane.WaterParticleSystem = Particles("HexanePS");
            lab.Hexane.SilicBeakerLiquid = Thing("SilicBeakerLiquid", active: false);
            lab.Hexane.SilicBeaker = lab.Silica.gameObject;
            lab.Hexane.SilicBeakerMT = lab.Silica.GetComponent<MouseTarget2D>();

            lab.HexaneBottle = Thing("HexaneBottle", "Hexane");
            lab.HexaneCap = Thing("HexaneCap").AddComponent<TakeOff>();
            lab.HexaneCap.newpos = new Vector3(0f, 2f, 0f);
            lab.Dropper = Tool<DropperScript>("Dropper");
            lab.Dropper.Hexane_CAP = lab.HexaneCap;
            lab.Dropper.DropperLiquid = Thing("DropperLiquid", active: false);
            lab.Dropper.HexaneLiquid_PS = Particles("DropperPS");
            lab.Dropper.BuretteLiquidPart = Thing("BuretteHexane", active: false);

            lab.Valve = Thing("Valve").AddComponent<ValveScript>();
            lab.Valve.gameObject.AddComponent<Animation>();
            lab.Valve.FusedLiquid_PS = Particles("FusedPS");

            lab.Panel = Make<StepsAnimationControlChroma>("StepsPanel");
            lab.Panel.anim = Make<Animator>("StepsAnim");
            lab.Panel.anim1 = Make<Animator>("StepsAnim1");
            lab.Panel.Check1 = Thing("Check1", active: false);
            lab.Panel.Check2 = Thing("Check2", active: false);
            lab.Panel.Check3 = Thing("Check3", active: false);
            lab.Panel.Check4 = Thing("Check4", active: false);

            lab.WaterBottle = Tool<WaterBottelScript>("WaterBottle");
            lab.WaterBottle.Water_PS = Particles("WaterPS");
            lab.WaterBottle.BeakerLiquid = Thing("BeakerLiquid", active: false);
            lab.Marker = Tool<MarkerScript>("BlackMarker", "BlackMarker");
            lab.Marker.Line = Thing("MarkerLine", active: false);
        });
        EngineLoop.Step();
        return lab;
    }

    static string Played(Component c) { return c.GetComponent<Animation>().LastPlayed; }

    [Fact]
    public void ColumnIsPackedWithSandHexaneAndSlurryAndTheDropperStartsTheBands()
    {
        var lab = Build(6);
        EngineLoop.Collide(lab.Sand.gameObject, lab.Burette);
        Assert.Equal("SandPlateBurette Anim", Played(lab.Sand));
        lab.Sand.SendMessage("DropSandBehviour");
        EngineLoop.Run(4.6f);
        Assert.True(lab.Sand.BuretteSandPartBottom.activeSelf);
        Assert.True(lab.Panel.Check2.activeSelf);

        EngineLoop.MouseDown(lab.Hexane.gameObject);
        EngineLoop.Collide(lab.Hexane.gameObject, lab.Silica.gameObject);
        EngineLoop.MouseUp();
        Assert.Equal("HexaneAnim", Played(lab.Hexane));
        lab.Hexane.SendMessage("DropWaterBehviour");
        EngineLoop.Run(9.1f);
        Assert.True(lab.Hexane.SilicBeakerLiquid.activeSelf);
        Assert.Equal("SilicBeakerMix Anim", Played(lab.Silica));
        Assert.Equal(8, lab.Steps.CurrentStep);

        EngineLoop.Collide(lab.Silica.gameObject, lab.Burette);
        EngineLoop.Run(7.1f);
        Assert.True(lab.Silica.BuretteLiquid.activeSelf);
        Assert.Equal("SilicBeakerLiquidUnFill Anim", lab.Silica.Liquid.GetComponent<Animation>().LastPlayed);
        Assert.True(lab.Panel.Check3.activeSelf);

        EngineLoop.Collide(lab.Sand.gameObject, lab.Burette);
        lab.Sand.SendMessage("DropSandBehviour");
        EngineLoop.Run(3.6f);
        Assert.True(lab.Sand.BuretteSandPartTop.activeSelf);
        Assert.True(lab.Panel.Check4.activeSelf);
        Assert.Equal("ThreeToFour", lab.Panel.anim.CurrentState);

        EngineLoop.Click(lab.HexaneCap.gameObject);
        EngineLoop.Collide(lab.Dropper.gameObject, lab.HexaneBottle);
        Assert.Equal("DropperGetLiquid Anim", Played(lab.Dropper));
        EngineLoop.Run(3.1f);
        EngineLoop.Collide(lab.Dropper.gameObject, lab.Burette);
        EngineLoop.Run(2.1f);
        Assert.True(lab.Dropper.HexaneLiquid_PS.isPlaying);
        Assert.True(lab.Dropper.BuretteLiquidPart.activeSelf);
        EngineLoop.Run(5f);
        Assert.True(lab.Dropper.StartLiquidFusion);
        Assert.Equal(12, lab.Steps.CurrentStep);
        Assert.Equal("FourToFive", lab.Panel.anim.CurrentState);
    }

    [Fact]
    public void WaterBottleFillsTheBeakerAndTheMarkerShowsItsLine()
    {
        var lab = Build(0);
        EngineLoop.Collide(lab.WaterBottle.gameObject, lab.Beaker);
        Assert.Equal("WaterBeaker Anim", Played(lab.WaterBottle));
        lab.WaterBottle.SendMessage("OnWaterDrop");
        Assert.True(lab.WaterBottle.Water_PS.isPlaying);
        Assert.True(lab.WaterBottle.BeakerLiquid.activeSelf);
        EngineLoop.Run(6.1f);
        Assert.Equal(1, lab.Steps.CurrentStep);

        lab.Marker.SendMessage("OnLineDrawEvent");
        Assert.True(lab.Marker.Line.activeSelf);
    }

    [Fact]
    public void ToolsAtTheWrongStepDuringARunningStepOrWithTheCapOnChangeNothing()
    {
        var lab = Build(6);
        EngineLoop.Collide(lab.Silica.gameObject, lab.Burette);
        EngineLoop.Collide(lab.Sand.gameObject, lab.Burette);
        EngineLoop.Collide(lab.Sand.gameObject, lab.Burette);
        Assert.Single(lab.Sand.GetComponent<Animation>().Played);
        Assert.Null(Played(lab.Silica));

        lab.Steps.EndStep(7);
        EngineLoop.Collide(lab.Hexane.gameObject, lab.Silica.gameObject);
        Assert.Null(Played(lab.Hexane));

        lab.Steps.EndStep(10);
        EngineLoop.Collide(lab.Dropper.gameObject, lab.HexaneBottle);
        EngineLoop.Run(3.1f);
        Assert.Null(Played(lab.Dropper));
        Assert.Equal(10, lab.Steps.CurrentStep);
    }

    [Fact]
    public void ValveIgnoresClicksWhilePausedThenOpensAndCloses()
    {
        var lab = Build(12);
        EngineLoop.MouseOver(lab.Valve.gameObject);
        EngineLoop.Click(lab.Valve.gameObject);
        Assert.False(lab.Valve.Opened);

        lab.Valve.Paused = false;
        EngineLoop.Click(lab.Valve.gameObject);
        Assert.True(lab.Valve.Opened);
        Assert.Equal("ValveOpen", Played(lab.Valve));
        Assert.True(lab.Valve.FusedLiquid_PS.isPlaying);
        EngineLoop.Click(lab.Valve.gameObject);
        Assert.False(lab.Valve.Opened);
        Assert.Equal("valveClose", Played(lab.Valve));
    }
}
