/*
 * Salt-analysis tests that build each experiment's bench in code, then drive it with simulated
 * collisions, clicks, animation messages and timed waits. Build wires the tube, spoon, water
 * bottle, dropper and optional wire scripts to shared scene parts. The helpers AddSalt, AddWater
 * and AddReagent each run one bench action and check that it showed its result. The tests then
 * check which precipitates, flames or smoke appear, and where the GameSteps counter GameManag ends
 * up. Each test runs on a fresh bench, so the step counts it asserts start from the scene's first
 * step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Bench;
using static UnityEngine.EngineLoop;

public class SaltTests : EngineTest
{
    GameSteps steps;
    /// <summary>
    /// Parts of the bench that Build fills in: tubeSalt and tubeWater are the tube's salt sphere
    /// and liquid, and dropperLiquid is the liquid shown inside the dropper.
    /// </summary>
    GameObject tube, trash, salt, spoon, water, dropper, wire, burner, tubeSalt, tubeWater, dropperLiquid;
    /// <summary>
    /// Reagent bottles and their caps, keyed by the space-separated reagent names given to Build.
    /// </summary>
    readonly Dictionary<string, GameObject> bottles = new Dictionary<string, GameObject>(), caps = new Dictionary<string, GameObject>();

    /// <summary>A salt-test bench (scripts of the tube, spoon, water bottle, dropper and wire), set as its scene sets it.</summary>
    void Build(string saltTag, string reagents, params Type[] scripts)
    {
        EngineLoop.Build(() =>
        {
            Lab.MainCamera(new Vector3(0f, 0f, -10f));
            steps = Make<GameSteps>();
            // scripts holds the tube, spoon, water bottle, dropper and, if present, wire script,
            // in that order. Exp2 passes only four, so wire stays null in its test.
            tube = Tool("TestTube", scripts[0], "TestTube").gameObject;
            spoon = Tool("Spoon", scripts[1]).gameObject;
            water = Tool("WaterBottle", scripts[2]).gameObject;
            dropper = Tool("Dropper", scripts[3]).gameObject;
            if (scripts.Length > 4) wire = Tool("Wire", scripts[4]).gameObject;
            trash = Thing("Trash", "trash");
            salt = Thing("SaltBottle", saltTag);
            burner = Thing("Burner", "Fire");
            burner.AddComponent<StartFire>();
            tubeSalt = Thing("TubeSalt", active: false);
            tubeWater = Thing("TubeLiquid", active: false);
            // The Exp3 test reads this renderer's material name after a reagent is added, so the
            // liquid needs a MeshRenderer.
            tubeWater.AddComponent<MeshRenderer>();
            dropperLiquid = new GameObject("DropperLiquid", typeof(Animation), typeof(MeshRenderer));
            dropperLiquid.SetActive(false);
            Lab.Set(tube.GetComponent(scripts[0]), "Sphere", tubeSalt);
            Lab.Set(tube.GetComponent(scripts[0]), "Liquid", tubeWater);
            Lab.Set(dropper.GetComponent(scripts[3]), "Liquid", dropperLiquid);
            // Maps field names to scene objects for FillFields. Each cap goes under its reagent's
            // name plus "_CAP".
            var shared = new Dictionary<string, object> { ["TestTube"] = tube };
            foreach (var r in reagents.Split(' '))
            {
                bottles[r] = Thing(r + "Bottle", r);
                caps[r] = new GameObject(r + "Cap", typeof(BoxCollider), typeof(TakeOff));
                // The HgIK cap is stored under the key HglK_CAP, spelled as it stands here.
                shared[r == "HgIK" ? "HglK_CAP" : r + "_CAP"] = caps[r];
            }
            // Several keys point at one object, so each of these field names is given the same
            // salt sphere or liquid.
            foreach (var n in "TestTube_SaltSphere TestTubeSaltSphere SaltSphere".Split(' ')) shared[n] = tubeSalt;
            foreach (var n in "WaterLiquid TsetTubeLiquid TestTubeLiquid".Split(' ')) shared[n] = tubeWater;
            foreach (var p in new[] { "Brown", "Yellow", "WhiteGelatinous", "WhiteNormal" })
                shared[p + "Percipitate"] = shared[p + "Sphere"] = Thing(p, active: false);
            FillFields(shared);
        });
        // One engine step after building, so the scene's first update has run before a test drives
        // it.
        Step();
    }

    /// <summary>
    /// Exp3 and Exp5 share the salt tag and all five tool kinds, but use different reagent sets and
    /// scripts.
    /// </summary>
    void Exp3() { Build("Salt", "NaOH HgIK NaCONO HCLO HCL", typeof(exp3TestTube), typeof(exp3Spoon), typeof(exp3WaterBottle), typeof(exp3Dropper), typeof(exp3Wire)); }
    void Exp5() { Build("Salt", "NH4 NaOH NaHP NaCo3 HCL", typeof(exp5TestTube), typeof(exp5Spoon), typeof(exp5WaterBottle), typeof(exp5Dropper), typeof(exp5Wire)); }

    /// <summary>
    /// Searches inactive objects as well, because tests assert on hidden parts. First throws if no
    /// object has the name.
    /// </summary>
    static GameObject Part(string name) { return AllObjects().First(g => g.name == name); }

    /// <summary>Scoops the salt and drops it in the tube, the spoon's clips firing their events.</summary>
    void AddSalt()
    {
        Collide(spoon, salt);
        spoon.SendMessage("OnSpoonEnterSalt");
        Collide(spoon, tube);
        spoon.SendMessage("OnSpoonDropSalt");
        Assert.True(tubeSalt.activeSelf);
    }

    void AddWater()
    {
        Collide(water, tube);
        water.SendMessage("OnWaterDrop");
        // Waits 5.6 seconds for the pour to finish before checking that the liquid is shown.
        Run(5.6f);
        Assert.True(tubeWater.activeSelf);
    }

    /// <summary>Takes the bottle's cap off, fills the dropper and empties it into the tube.</summary>
    void AddReagent(string bottle, float wait)
    {
        // Click toggles the cap, so it is clicked only while still on; clicking an open cap would
        // close it again.
        if (!caps[bottle].GetComponent<TakeOff>().iamoff) Click(caps[bottle]);
        Collide(dropper, bottles[bottle]);
        // 0.7 seconds lets the dropper fill. The wait argument is the time the dropper needs to
        // empty into the tube.
        Run(0.7f);
        Assert.True(dropperLiquid.activeSelf);
        Collide(dropper, tube);
        Run(wait);
        Assert.False(dropperLiquid.activeSelf);
    }

    [Fact]
    public void Exp2TwoRoundsShowThePrecipitateAndItsDissolving()
    {
        Build("MgSo4", "NaOH N4HCL NaCo3", typeof(exp2TestTube), typeof(exp2Spoon), typeof(exp2WaterBottle), typeof(exp2Dropper));
        var precipitate = dropper.GetComponent<exp2Dropper>().TestTube_precipitate;
        // The same salt, water, reagent and then N4HCL sequence runs once per precipitating
        // reagent. The counter reaches 10 after the NaOH round and 19 after the NaCo3 round, so
        // each round is nine steps.
        foreach (var reagent in new[] { "NaOH", "NaCo3" })
        {
            AddSalt();
            AddWater();
            // Adding the water dissolves the salt, so its sphere is hidden again.
            Assert.False(tubeSalt.activeSelf);
            AddReagent(reagent, 3.4f);
            Assert.True(precipitate.activeSelf);
            Collide(dropper, trash);
            AddReagent("N4HCL", 4.1f);
            Assert.False(precipitate.activeSelf);
            Collide(dropper, trash);
            Collide(tube, trash);
            Assert.Equal(reagent == "NaOH" ? 10 : 19, steps.GameManag);
        }
    }

    [Fact]
    public void Exp3HeatsWithNaOHShowsTheSmokeThenNesslerAndCobaltinitriteGiveTheirPrecipitates()
    {
        Exp3();
        AddSalt(); AddWater();
        // The first salt-and-water tube is thrown away unused before the heating round starts.
        Collide(tube, trash);
        AddSalt(); AddWater();
        AddReagent("NaOH", 3.4f);
        Click(burner);
        // Heating only works with the burner lit by the click above; this shows the distorted
        // fire.
        Collide(tube, burner);
        Assert.True(Part("DistortedFire").activeSelf);
        Click(caps["HCL"]);
        Collide(wire, bottles["HCL"]);
        Collide(wire, tube);
        // The wire's smoke clip event is sent directly, since the test does not play animation
        // events.
        wire.SendMessage("PlaySmokePS");
        Assert.True(wire.GetComponent<exp3Wire>().Smoke_PS.isPlaying);
        Collide(wire, trash); Collide(tube, trash); Collide(dropper, trash);
        Assert.Equal(15, steps.GameManag);
        // The Nessler round (HgIK, brown) and the cobaltinitrite round (NaCONO, yellow) both
        // switch the liquid to Nesler_Mat. Throwing the tube away hides that colour again.
        foreach (var (reagent, colour) in new[] { ("HgIK", "Brown"), ("NaCONO", "Yellow") })
        {
            AddSalt(); AddWater();
            AddReagent(reagent, 3.4f);
            Assert.True(Part(colour).activeSelf);
            Assert.Equal("Nesler_Mat", tubeWater.GetComponent<Renderer>().material.name);
            Collide(dropper, trash); Collide(tube, trash);
            Assert.False(Part(colour).activeSelf);
        }
        AddSalt(); AddWater();
        AddReagent("HCLO", 3.4f);
        // After the HCLO round the counter stands at 34.
        Assert.Equal(34, steps.GameManag);
    }

    [Fact]
    public void Exp5CyclesThroughEachReagentsPrecipitate()
    {
        Exp5();
        Click(burner);
        // The empty first entry is a heating-only round. NH4 skips water and heating, and every
        // other reagent is added after heating. NH4 and NaHP give the gelatinous precipitate, and
        // the rest give the normal one.
        foreach (var reagent in new[] { "", "NH4", "NaOH", "NaHP", "NaCo3" })
        {
            AddSalt();
            if (reagent != "NH4")
            {
                AddWater();
                Collide(tube, burner);
                Assert.True(Part("DistrotedFlame").activeSelf);
                // Waits 7.1 seconds for the heating to finish, by which time the salt sphere is
                // gone.
                Run(7.1f);
                Assert.False(tubeSalt.activeSelf);
            }
            if (reagent != "")
            {
                AddReagent(reagent, 3.4f);
                Assert.True(Part(reagent == "NH4" || reagent == "NaHP" ? "WhiteGelatinous" : "WhiteNormal").activeSelf);
                // The last round stops before anything is thrown away, so the counter is read at
                // 33 with the NaCo3 tube still in use.
                if (reagent == "NaCo3") break;
                Collide(dropper, trash);
            }
            Collide(tube, trash);
            Assert.False(Part("WhiteGelatinous").activeSelf || Part("WhiteNormal").activeSelf || tubeWater.activeSelf);
        }
        Assert.Equal(33, steps.GameManag);
    }

    [Fact]
    public void Exp5WireFlameTestShowsItsColouredFlame()
    {
        Exp5();
        // Jumps straight to step 17, where the flame test begins. The three wire contacts (HCL,
        // salt, burner) take the counter to 20.
        steps.GameManag = 17;
        Click(caps["HCL"]);
        Click(burner);
        Collide(wire, bottles["HCL"]);
        Collide(wire, salt);
        Collide(wire, burner);
        wire.SendMessage("ShowVioltFire");
        Assert.True(Part("violit_Fire").activeSelf);
        Assert.Equal(20, steps.GameManag);
    }

    [Fact]
    public void ToolsAtTheWrongStepCappedBottlesAndAnUnlitBurnerChangeNothing()
    {
        Exp3();
        // These contacts happen at step 0, when no tool is due.
        Collide(spoon, tube); Collide(water, tube); Collide(dropper, trash);
        // Each counter value below puts a tool at its own step while its precondition is missing:
        // a capped NaOH bottle, an unlit burner, or a capped HCL bottle. The counter must not
        // move.
        steps.GameManag = 7;
        Collide(dropper, bottles["NaOH"]);
        steps.GameManag = 9;
        Collide(tube, burner);
        Assert.Equal(9, steps.GameManag);
        steps.GameManag = 10;
        Collide(wire, bottles["HCL"]);
        Assert.Equal(10, steps.GameManag);
        // No tool may have played any clip during the whole test.
        Assert.DoesNotContain(new[] { spoon, water, dropper, wire }, t => t.GetComponent<Animation>().LastPlayed != null);
        Assert.False(dropperLiquid.activeSelf || Part("DistortedFire").activeSelf);
    }
}
