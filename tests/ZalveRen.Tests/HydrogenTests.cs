// Zinc and acid: zinc into the test tube and the beaker with the forceps, the reaction in the beaker
// and the balloon on it, through the step manager's steps.
using UnityEngine;
using Xunit;

public class HydrogenTests : EngineTest
{
    class Lab
    {
        public ExperimentStepManager Steps;
        public Forceps Forceps;
        public GameObject ZnPlate, TestTube, Beaker;
        public TakeOffForced BeakerCap;
        public Ballon Balloon;
    }

    static GameObject Hidden(string name, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.SetActive(false);
        return go;
    }

    // The scene: the step manager, the zinc plate, the test tube, the beaker with its cap (taken off
    // for good), its animator (held off until the balloon) and reaction effects, the forceps and the
    // balloon with its cursor icon.
    static Lab BuildLab(int step = 0)
    {
        var lab = new Lab();
        EngineLoop.Build(() =>
        {
            lab.Steps = Make<ExperimentStepManager>("StepManager");
            lab.ZnPlate = new GameObject("ZincPlate", typeof(BoxCollider)) { tag = "ZnPlate" };
            lab.TestTube = new GameObject("TestTube", typeof(BoxCollider)) { tag = "TestTube" };
            lab.Beaker = new GameObject("Beaker", typeof(BoxCollider), typeof(Animator)) { tag = "Beaker" };
            lab.Beaker.GetComponent<Animator>().enabled = false;
            lab.BeakerCap = new GameObject("BeakerCap", typeof(BoxCollider)).AddComponent<TakeOffForced>();
            lab.BeakerCap.transform.position = new Vector3(0f, 2f, 0f);
            lab.BeakerCap.newpos = new Vector3(1f, 0f, 0f);

            var f = lab.Forceps = new GameObject("Forceps", typeof(BoxCollider), typeof(Animation), typeof(MouseTarget2D)).AddComponent<Forceps>();
            f.ZnStone = Hidden("ZnStone");
            f.FallingZnStone = Hidden("FallingZn");
            f.FallingZnStoneBeaker = Hidden("FallingZnBeaker");
            f.TestTubeZincStone1 = Hidden("TubeZn1"); f.TestTubeZincStone2 = Hidden("TubeZn2");
            f.BeakerZincStone1 = Hidden("BeakerZn1"); f.BeakerZincStone2 = Hidden("BeakerZn2");
            f.BeakerCAP = lab.BeakerCap;
            f.BeakerBubbles_PS = Make<ParticleSystem>("BeakerBubbles");
            f.BeakerBubbles_PS.loop = false;
            f.BeakerBoiling_Liquid = Hidden("BoilingLiquid");
            f.BeakerSmoke = Hidden("BeakerSmoke");

            var b = lab.Balloon = new GameObject("Balloon", typeof(BoxCollider), typeof(MeshRenderer), typeof(MouseTarget2D)).AddComponent<Ballon>();
            b.Cursor = b.gameObject.AddComponent<CursorIcon>();
            b.Cursor.curs = new Texture2D(32, 32);
            b.BeakerCAP = lab.BeakerCap;
            b.Beaker = lab.Beaker;
            b.BeakerHere = new GameObject("BeakerHere");
            b.AirBallon = Hidden("AirBalloon", typeof(Animator));
            b.Self = b.gameObject;
        });
        lab.Steps.CurrentStep = step;
        EngineLoop.Step();
        return lab;
    }

    // The forceps pick a piece at the plate (its clip shows the piece) and the step ends 5 s later.
    static void Pick(Lab lab)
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
        Assert.Equal("ForcepsPick Anim", anim.LastPlayed);
        Assert.True(lab.Steps.IsCurrentStepRunning());
        EngineLoop.Call(lab.Forceps, "OnForcepsPick", null);
        Assert.True(lab.Forceps.ZnStone.activeSelf);
        EngineLoop.Run(5f);
        Assert.Equal(1, lab.Steps.CurrentStep);

        EngineLoop.Collide(lab.Forceps.gameObject, lab.TestTube);
        Assert.Equal("ForcepsDrop Anim", anim.LastPlayed);
        EngineLoop.Call(lab.Forceps, "OnForcepsDrop", null);
        Assert.False(lab.Forceps.ZnStone.activeSelf);
        Assert.True(lab.Forceps.FallingZnStone.activeSelf);
        EngineLoop.Run(3.5f);
        Assert.Equal(2, lab.Steps.CurrentStep);
        Assert.False(lab.Forceps.FallingZnStone.activeSelf);
        Assert.True(lab.Forceps.TestTubeZincStone1.activeSelf);
        Assert.False(lab.Forceps.TestTubeZincStone2.activeSelf);

        Pick(lab);
        EngineLoop.Collide(lab.Forceps.gameObject, lab.TestTube);
        EngineLoop.Call(lab.Forceps, "OnForcepsDrop", null);
        EngineLoop.Run(3.5f);
        Assert.Equal(4, lab.Steps.CurrentStep);
        Assert.True(lab.Forceps.TestTubeZincStone1.activeSelf && lab.Forceps.TestTubeZincStone2.activeSelf);
    }

    [Fact]
    public void ZincInTheOpenBeakerBubblesBoilsAndSmokes()
    {
        var lab = BuildLab(8);
        EngineLoop.Click(lab.BeakerCap.gameObject);
        Assert.Equal(new Vector3(1f, 0f, 0f), lab.BeakerCap.transform.position);
        Pick(lab);
        EngineLoop.Collide(lab.Forceps.gameObject, lab.Beaker);
        Assert.Equal("ForcepsDropBeaker Anim", lab.Forceps.GetComponent<Animation>().LastPlayed);
        EngineLoop.Call(lab.Forceps, "OnForcepsBeakerDrop", null);
        Assert.True(lab.Forceps.FallingZnStoneBeaker.activeSelf);
        EngineLoop.Run(3f);
        Assert.Equal(10, lab.Steps.CurrentStep);
        Assert.True(lab.Forceps.BeakerZincStone1.activeSelf);
        EngineLoop.Run(2f);
        Assert.False(lab.Forceps.BeakerBubbles_PS.isPlaying);

        Pick(lab);
        EngineLoop.Collide(lab.Forceps.gameObject, lab.Beaker);
        EngineLoop.Call(lab.Forceps, "OnForcepsBeakerDrop", null);
        EngineLoop.Run(3f);
        Assert.Equal(12, lab.Steps.CurrentStep);
        Assert.True(lab.Forceps.BeakerZincStone2.activeSelf);
        EngineLoop.Run(2f);
        Assert.True(lab.Forceps.BeakerBubbles_PS.isPlaying && lab.Forceps.BeakerBubbles_PS.loop);
        Assert.False(lab.Forceps.BeakerBoiling_Liquid.activeSelf);
        EngineLoop.Run(1f);
        Assert.True(lab.Forceps.BeakerBoiling_Liquid.activeSelf);
        EngineLoop.Run(1f);
        Assert.True(lab.Forceps.BeakerSmoke.activeSelf);
    }

    [Fact]
    public void TheBalloonOnTheOpenBeakerInflates()
    {
        var lab = BuildLab(12);
        EngineLoop.Click(lab.BeakerCap.gameObject);
        EngineLoop.MouseOver(lab.Balloon.gameObject);
        Assert.NotNull(Cursor.Current);
        EngineLoop.Collide(lab.Balloon.gameObject, lab.Beaker);
        Assert.Null(Cursor.Current);
        Assert.False(lab.Balloon.GetComponent<Collider>().enabled || lab.Balloon.GetComponent<Renderer>().enabled);
        Assert.True(lab.Beaker.GetComponent<Animator>().enabled);
        EngineLoop.Run(10.9f);
        Assert.False(lab.Balloon.AirBallon.activeSelf);
        EngineLoop.Run(0.1f);
        Assert.Equal(13, lab.Steps.CurrentStep);
        Assert.True(lab.Balloon.AirBallon.activeSelf);
        Assert.False(lab.Balloon.BeakerHere.activeSelf);
    }

    [Fact]
    public void AClosedBeakerAndARunningStepHoldTheToolsBack()
    {
        var lab = BuildLab(9);
        EngineLoop.Collide(lab.Forceps.gameObject, lab.Beaker);
        lab.Steps.CurrentStep = 12;
        EngineLoop.Collide(lab.Balloon.gameObject, lab.Beaker);
        EngineLoop.Run(12f);
        Assert.Equal(12, lab.Steps.CurrentStep);
        Assert.Empty(lab.Forceps.GetComponent<Animation>().Played);
        Assert.True(lab.Balloon.GetComponent<Collider>().enabled);

        lab.Steps.CurrentStep = 0;
        EngineLoop.Collide(lab.Forceps.gameObject, lab.ZnPlate);
        EngineLoop.Collide(lab.Forceps.gameObject, lab.ZnPlate);
        EngineLoop.Run(5f);
        Assert.Single(lab.Forceps.GetComponent<Animation>().Played);
        Assert.Equal(1, lab.Steps.CurrentStep);
    }
}
