using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaltTests : EngineTest
{
    /// <summary>The bench of a salt-test scene: the objects every round uses, set as the scene sets them.</summary>
    class Bench
    {
        public GameSteps Steps;
        public GameObject Tube, Trash, SaltBottle, Spoon, WaterBottle, Dropper, Burner, Wire;
        public GameObject TubeSalt, TubeWater, DropperLiquid;
        public readonly Dictionary<string, GameObject> Bottles = new Dictionary<string, GameObject>();
        public readonly Dictionary<string, GameObject> Caps = new Dictionary<string, GameObject>();
        public int Step { get { return Steps.GameManag; } }
    }

    static GameObject Thing(string name, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.AddComponent<BoxCollider>();
        go.SetActive(active);
        return go;
    }

    static GameObject Tool(string name, string tag = "Untagged")
    {
        var go = Thing(name, tag);
        go.AddComponent<Animation>();
        go.AddComponent<MouseTarget2D>();
        return go;
    }

    static ParticleSystem Particles(string name) { return new GameObject(name).AddComponent<ParticleSystem>(); }

    static Bench NewBench(string saltTag, params string[] reagents)
    {
        var b = new Bench();
        Thing("Main Camera", "MainCamera").AddComponent<Camera>();
        b.Steps = Make<GameSteps>("GameSteps");
        b.Tube = Tool("TestTube", "TestTube");
        b.TubeSalt = Thing("TubeSalt", active: false);
        b.TubeWater = Thing("TubeLiquid", active: false);
        b.TubeWater.AddComponent<MeshRenderer>().material.color = new Color(0.8f, 0.9f, 1f, 0.5f);
        b.Trash = Thing("Trash", "trash");
        b.SaltBottle = Thing("SaltBottle", saltTag);
        b.Spoon = Tool("Spoon");
        b.WaterBottle = Tool("WaterBottle");
        b.Dropper = Tool("Dropper");
        b.DropperLiquid = Thing("DropperLiquid", active: false);
        b.DropperLiquid.AddComponent<Animation>();
        b.DropperLiquid.AddComponent<MeshRenderer>();
        foreach (var tag in reagents)
        {
            b.Bottles[tag] = Thing(tag + "Bottle", tag);
            b.Caps[tag] = Thing(tag + "Cap");
            b.Caps[tag].AddComponent<TakeOff>();
        }
        var fire = Thing("FirePS", active: false);
        b.Burner = Thing("Burner", "Fire");
        b.Burner.AddComponent<StartFire>().FirePS = fire;
        return b;
    }

    static Bench Exp2()
    {
        Bench b = null;
        EngineLoop.Build(() =>
        {
            b = NewBench("MgSo4", "NaOH", "N4HCL", "NaCo3");
            var tube = b.Tube.AddComponent<exp2TestTube>();
            tube.GameSteps = b.Steps; tube.Sphere = b.TubeSalt; tube.Liquid = b.TubeWater;
            var spoon = b.Spoon.AddComponent<exp2Spoon>();
            spoon.GameSteps = b.Steps; spoon.Sphere = Thing("SpoonSalt", active: false); spoon.SaltDrop_PS = Particles("SaltPS"); spoon.TestTube_SaltSphere = b.TubeSalt;
            var water = b.WaterBottle.AddComponent<exp2WaterBottle>();
            water.GameSteps = b.Steps; water.WaterDrop_PS = Particles("WaterPS"); water.WaterLiquid = b.TubeWater; water.TestTube = b.Tube; water.TestTubeSaltSphere = b.TubeSalt;
            var dropper = b.Dropper.AddComponent<exp2Dropper>();
            dropper.GameSteps = b.Steps; dropper.Dropper_TestTube_Positioner = new GameObject("DropperPos").transform; dropper.Liquid = b.DropperLiquid;
            dropper.NaOH_CAP = b.Caps["NaOH"]; dropper.N4HCL_CAP = b.Caps["N4HCL"]; dropper.NaCo3_CAP = b.Caps["NaCo3"];
            dropper.TestTube = b.Tube; dropper.TestTube_precipitate = Thing("Precipitate", active: false); dropper.Acid_PS = Particles("AcidPS");
        });
        EngineLoop.Step();
        return b;
    }

    static Bench Exp3()
    {
        Bench b = null;
        EngineLoop.Build(() =>
        {
            b = NewBench("Salt", "NaOH", "HgIK", "NaCONO", "HCLO", "HCL");
            var tube = b.Tube.AddComponent<exp3TestTube>();
            tube.GameSteps = b.Steps; tube.Sphere = b.TubeSalt; tube.Liquid = b.TubeWater; tube.Liquid_Mat = b.TubeWater.GetComponent<MeshRenderer>().material;
            tube.BrownSphere = Thing("BrownPrecipitate", active: false); tube.YellowSphere = Thing("YellowPrecipitate", active: false);
            tube.TestTubeFirePositioner = new GameObject("TubeFirePos").transform; tube.StartFireScript = b.Burner.GetComponent<StartFire>();
            tube.NormalFlame = Thing("NormalFlame"); tube.DistortedFire = Thing("DistortedFlame", active: false);
            var spoon = b.Spoon.AddComponent<exp3Spoon>();
            spoon.GameSteps = b.Steps; spoon.Sphere = Thing("SpoonSalt", active: false); spoon.SaltDrop_PS = Particles("SaltPS"); spoon.TestTube_SaltSphere = b.TubeSalt;
            var water = b.WaterBottle.AddComponent<exp3WaterBottle>();
            water.GameSteps = b.Steps; water.WaterDrop_PS = Particles("WaterPS"); water.WaterLiquid = b.TubeWater; water.TestTube = b.Tube; water.TestTubeSaltSphere = b.TubeSalt;
            var dropper = b.Dropper.AddComponent<exp3Dropper>();
            dropper.GameSteps = b.Steps; dropper.Dropper_TestTube_Positioner = new GameObject("DropperPos").transform; dropper.Liquid = b.DropperLiquid;
            dropper.NaOH_CAP = b.Caps["NaOH"]; dropper.HglK_CAP = b.Caps["HgIK"]; dropper.NaCONO_CAP = b.Caps["NaCONO"]; dropper.HCLO_CAP = b.Caps["HCLO"];
            dropper.TestTube = b.Tube; dropper.BrownPercipitate = tube.BrownSphere; dropper.YellowPercipitate = tube.YellowSphere; dropper.TsetTubeLiquid = b.TubeWater;
            dropper.LiquidMaterial = new Material((Shader)null); dropper.Nesler_Mat = new Material((Shader)null) { name = "Nessler" }; dropper.Acid_PS = Particles("AcidPS");
            b.Wire = Tool("Wire");
            var wire = b.Wire.AddComponent<exp3Wire>();
            wire.GameSteps = b.Steps; wire.HCL_CAP = b.Caps["HCL"]; wire.Smoke_PS = Particles("SmokePS");
        });
        EngineLoop.Step();
        return b;
    }

    static Bench Exp5()
    {
        Bench b = null;
        EngineLoop.Build(() =>
        {
            b = NewBench("Salt", "NH4", "NaOH", "NaHP", "NaCo3", "HCL");
            var tube = b.Tube.AddComponent<exp5TestTube>();
            tube.GameSteps = b.Steps; tube.Sphere = b.TubeSalt; tube.Liquid = b.TubeWater;
            tube.WhiteGelatinousPercipitate = Thing("GelatinousPrecipitate", active: false); tube.WhiteNormalPercipitate = Thing("NormalPrecipitate", active: false);
            tube.TestTubeFirePositioner = new GameObject("TubeFirePos").transform; tube.StartFireScript = b.Burner.GetComponent<StartFire>();
            tube.NormalFlame = Thing("NormalFlame"); tube.DistrotedFlame = Thing("DistortedFlame", active: false);
            var spoon = b.Spoon.AddComponent<exp5Spoon>();
            spoon.GameSteps = b.Steps; spoon.Sphere = Thing("SpoonSalt", active: false); spoon.SaltDrop_PS = Particles("SaltPS"); spoon.TestTube_SaltSphere = b.TubeSalt;
            var water = b.WaterBottle.AddComponent<exp5WaterBottle>();
            water.GameSteps = b.Steps; water.WaterDrop_PS = Particles("WaterPS"); water.WaterLiquid = b.TubeWater; water.TestTube = b.Tube; water.TestTubeSaltSphere = b.TubeSalt;
            var dropper = b.Dropper.AddComponent<exp5Dropper>();
            dropper.GameSteps = b.Steps; dropper.Dropper_TestTube_Positioner = new GameObject("DropperPos").transform; dropper.Liquid = b.DropperLiquid;
            dropper.NH4_CAP = b.Caps["NH4"]; dropper.NaOH_CAP = b.Caps["NaOH"]; dropper.NaHP_CAP = b.Caps["NaHP"]; dropper.NaCo3_CAP = b.Caps["NaCo3"];
            dropper.TestTube = b.Tube; dropper.TestTubeLiquid = b.TubeWater; dropper.SaltSphere = b.TubeSalt;
            dropper.WhiteGelatinousPercipitate = tube.WhiteGelatinousPercipitate; dropper.WhiteNormalPercipitate = tube.WhiteNormalPercipitate; dropper.Acid_PS = Particles("AcidPS");
            b.Wire = Tool("Wire");
            var wire = b.Wire.AddComponent<exp5Wire>();
            wire.GameSteps = b.Steps; wire.HCL_CAP = b.Caps["HCL"]; wire.StartFireScript = b.Burner.GetComponent<StartFire>(); wire.violit_Fire = Thing("VioletFlame", active: false);
        });
        EngineLoop.Step();
        return b;
    }

    static void Touch(GameObject a, GameObject b) { EngineLoop.Collide(a, b); }

    /// <summary>A scene object by name, shown or hidden.</summary>
    static GameObject Part(string name) { return EngineLoop.AllObjects().First(g => g.name == name); }

    /// <summary>Scoop the salt and drop it in the tube, the spoon's clips firing their events.</summary>
    static void AddSalt(Bench b)
    {
        Touch(b.Spoon, b.SaltBottle);
        b.Spoon.SendMessage("OnSpoonEnterSalt");
        Touch(b.Spoon, b.Tube);
        b.Spoon.SendMessage("PlaySaltDrop");
        b.Spoon.SendMessage("OnSpoonDropSalt");
        Assert.True(b.TubeSalt.activeSelf);
    }

    static void AddWater(Bench b)
    {
        Touch(b.WaterBottle, b.Tube);
        b.WaterBottle.SendMessage("OnWaterDrop");
        EngineLoop.Run(5.6f);
        Assert.True(b.TubeWater.activeSelf);
    }

    /// <summary>Takes the bottle's cap off, fills the dropper and empties it into the tube.</summary>
    static void AddReagent(Bench b, string bottle, float wait)
    {
        if (!b.Caps[bottle].GetComponent<TakeOff>().iamoff) EngineLoop.Click(b.Caps[bottle]);
        Touch(b.Dropper, b.Bottles[bottle]);
        EngineLoop.Run(0.7f);
        Assert.True(b.DropperLiquid.activeSelf);
        Touch(b.Dropper, b.Tube);
        EngineLoop.Run(wait);
        Assert.False(b.DropperLiquid.activeSelf);
    }

    static void Heat(Bench b)
    {
        Touch(b.Tube, b.Burner);
        Assert.True(Part("DistortedFlame").activeSelf);
    }

    [Fact]
    public void Exp2TwoRoundsShowThePrecipitateAndItsDissolving()
    {
        var b = Exp2();
        var precipitate = Part("Precipitate");
        foreach (var reagent in new[] { "NaOH", "NaCo3" })
        {
            int start = b.Step;
            AddSalt(b);
            AddWater(b);
            Assert.False(b.TubeSalt.activeSelf);
            Assert.Equal(start + 3, b.Step);
            AddReagent(b, reagent, 3.4f);
            Assert.True(precipitate.activeSelf);
            Touch(b.Dropper, b.Trash);
            Assert.Equal(start + 6, b.Step);
            AddReagent(b, "N4HCL", 4.1f);
            Assert.False(precipitate.activeSelf);
            Assert.Equal("exp2TestTube_Mix Anim", b.Tube.GetComponent<Animation>().LastPlayed);
            Touch(b.Dropper, b.Trash);
            Assert.Equal(start + 9, b.Step);
            if (reagent == "NaOH")
            {
                Touch(b.Tube, b.Trash);
                Assert.False(b.TubeWater.activeSelf);
            }
        }
        Assert.Equal(19, b.Step);
    }

    [Fact]
    public void Exp3HeatsWithNaOHTestsTheSmokeThenNesslerAndCobaltinitriteGiveTheirPrecipitates()
    {
        var b = Exp3();
        var brown = Part("BrownPrecipitate");
        var yellow = Part("YellowPrecipitate");
        AddSalt(b); AddWater(b);
        Touch(b.Tube, b.Trash);
        AddSalt(b); AddWater(b);
        AddReagent(b, "NaOH", 3.4f);
        Assert.Equal(9, b.Step);
        EngineLoop.Click(b.Burner);
        Heat(b);
        EngineLoop.Run(2.1f);
        Assert.True(Part("NormalFlame").activeSelf);

        EngineLoop.Click(b.Caps["HCL"]);
        Touch(b.Wire, b.Bottles["HCL"]);
        Touch(b.Wire, b.Tube);
        b.Wire.SendMessage("PlaySmokePS");
        Assert.True(b.Wire.GetComponent<exp3Wire>().Smoke_PS.isPlaying);
        Touch(b.Wire, b.Trash);
        Touch(b.Tube, b.Trash);
        Touch(b.Dropper, b.Trash);
        Assert.Equal(15, b.Step);

        foreach (var reagent in new[] { "HgIK", "NaCONO" })
        {
            AddSalt(b); AddWater(b);
            AddReagent(b, reagent, 3.4f);
            Assert.Equal("Nessler", b.TubeWater.GetComponent<MeshRenderer>().material.name);
            Assert.True((reagent == "HgIK" ? brown : yellow).activeSelf);
            Touch(b.Dropper, b.Trash);
            Touch(b.Tube, b.Trash);
            Assert.False(brown.activeSelf || yellow.activeSelf);
        }
        AddSalt(b); AddWater(b);
        AddReagent(b, "HCLO", 3.4f);
        Assert.Equal(34, b.Step);
    }

    [Fact]
    public void Exp5CyclesThroughEachReagentsPrecipitate()
    {
        var b = Exp5();
        var gelatinous = Part("GelatinousPrecipitate");
        var normal = Part("NormalPrecipitate");
        EngineLoop.Click(b.Burner);
        AddSalt(b); AddWater(b); Heat(b);
        EngineLoop.Run(5.1f);
        Assert.False(b.TubeSalt.activeSelf);
        Touch(b.Tube, b.Trash);
        Assert.Equal(5, b.Step);

        foreach (var reagent in new[] { "NH4", "NaOH", "NaHP", "NaCo3" })
        {
            AddSalt(b);
            if (reagent != "NH4") { AddWater(b); Heat(b); EngineLoop.Run(7.1f); }
            AddReagent(b, reagent, 3.4f);
            Assert.True((reagent == "NH4" || reagent == "NaHP" ? gelatinous : normal).activeSelf);
            if (reagent == "NaCo3") break;
            Touch(b.Dropper, b.Trash);
            Touch(b.Tube, b.Trash);
            Assert.False(gelatinous.activeSelf || normal.activeSelf || b.TubeWater.activeSelf);
        }
        Assert.Equal(33, b.Step);
    }

    [Fact]
    public void Exp5WireFlameTestShowsItsColouredFlame()
    {
        var b = Exp5();
        b.Steps.GameManag = 17;
        EngineLoop.Click(b.Caps["HCL"]);
        Touch(b.Wire, b.Bottles["HCL"]);
        Touch(b.Wire, b.SaltBottle);
        EngineLoop.Click(b.Burner);
        Touch(b.Wire, b.Burner);
        Assert.Equal("exp4Wire_Fire Anim", b.Wire.GetComponent<Animation>().LastPlayed);
        b.Wire.SendMessage("ShowVioltFire");
        Assert.True(Part("VioletFlame").activeSelf);
        Assert.Equal(20, b.Step);
    }

    [Fact]
    public void ToolsAtTheWrongStepCappedBottlesAndAnUnlitBurnerChangeNothing()
    {
        var b = Exp3();
        Touch(b.Spoon, b.Tube);
        Touch(b.WaterBottle, b.Tube);
        Touch(b.Dropper, b.Trash);
        Assert.Equal(0, b.Step);

        b.Steps.GameManag = 7;
        Touch(b.Dropper, b.Bottles["NaOH"]);
        EngineLoop.Run(0.7f);
        Assert.False(b.DropperLiquid.activeSelf);
        b.Steps.GameManag = 9;
        Touch(b.Tube, b.Burner);
        Assert.Equal(9, b.Step);
        b.Steps.GameManag = 10;
        Touch(b.Wire, b.Bottles["HCL"]);
        Assert.Null(b.Wire.GetComponent<Animation>().LastPlayed);
        Assert.Null(b.Dropper.GetComponent<Animation>().LastPlayed);
        Assert.False(Part("DistortedFlame").activeSelf);
        Assert.Equal(10, b.Step);
    }
}
