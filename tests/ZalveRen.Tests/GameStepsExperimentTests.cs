/*
 * Exercises the chemistry experiment's step-driven tools against one shared GameSteps counter,
 * GameManag, which each tool reads to decide whether a touch counts and which it advances. Tool
 * builds each tool as an object carrying Animation, MouseTarget2D and OutLineManager, and Glow
 * adds glow effects that start disabled. Fill uses reflection to supply any public GameObject or
 * listed component field still left null. Tests set GameManag directly to jump to a step, feed
 * collisions, clicks, keys and animation events through EngineLoop, then check the clip each
 * Animation last played, the new step number and which objects are active.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameStepsExperimentTests : EngineTest
{
    GameSteps game;
    GameObject salt, beaker, fire, hso, benzaldehyde, acetone, tube1, tube2;
    Text reading;
    NumberCountAnimation balance;
    SpoonAnimation spoon;
    DropperScript2 dropper;
    GlassRoad2 rod;
    Animation beakerLiquid, tube1Liquid, tube2Liquid;
    GlowVfx saltGlow, spoonGlow, dropperGlow, fireGlow;
    /// <summary>
    /// The balance moves the dropper to this point once the tare step allows it; the first test
    /// checks that the dropper ends there.
    /// </summary>
    readonly Vector3 dropperReach = new Vector3(0f, 1f, 0f);

    /// <summary>
    /// A bare Animation on its own object; the volume-dialog theory reads LastPlayed from it to see
    /// which clip, if any, was played.
    /// </summary>
    static Animation Anim(string name) { return new GameObject(name).AddComponent<Animation>(); }

    /// <summary>
    /// Only these component types, together with GameObject, are supplied by Fill; a null field of
    /// any other type stays null.
    /// </summary>
    static readonly System.Type[] Parts = { typeof(ParticleSystem), typeof(Animation), typeof(Animator), typeof(Text), typeof(TMP_InputField) };

    /// <summary>Gives each part of the script left unset an object of its own, named after it; objects start hidden.</summary>
    static T Fill<T>(T script) where T : Component
    {
        // Type.GetFields with no binding flags returns public fields only, so private fields are
        // set elsewhere through Lab.Set. A field that already holds a value is skipped, so wiring
        // done before Fill always wins. GameObject fields get hidden objects, and component fields
        // get a new object carrying that component.
        foreach (var f in typeof(T).GetFields())
            if (f.GetValue(script) == null && f.FieldType == typeof(GameObject)) f.SetValue(script, Lab.Off(f.Name));
            else if (f.GetValue(script) == null && System.Array.IndexOf(Parts, f.FieldType) >= 0) f.SetValue(script, new GameObject(f.Name).AddComponent(f.FieldType));
        return script;
    }

    static GlowVfx Glow(GameObject go)
    {
        var glow = go.AddComponent<GlowVfx>();
        // Starting disabled lets the idle-learner test tell from IsGlowing when a step turns a
        // glow on.
        glow.enabled = false;
        return glow;
    }

    static T Tool<T>(string name) where T : Component
    {
        // Every tool gets its Animation, MouseTarget2D and OutLineManager before its own script is
        // added, and Played later reads that Animation.
        var go = Lab.Thing(name);
        go.AddComponent<Animation>();
        go.AddComponent<MouseTarget2D>();
        go.AddComponent<OutLineManager>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// LastPlayed is null until a clip plays, which the tests use to prove that a touch was
    /// ignored.
    /// </summary>
    static string Played(Component c) { return c.GetComponent<Animation>().LastPlayed; }

    void Touches(Component tool, GameObject thing, string clip, int step)
    {
        // Each touch asserts both the clip and the resulting step, so a tool that animates without
        // advancing, or advances from the wrong step, fails here.
        EngineLoop.Collide(tool.gameObject, thing);
        Assert.Equal(clip, Played(tool));
        Assert.Equal(step, game.GameManag);
    }

    GameSteps Game(int step)
    {
        // Replaces the game field each time, so the tools wired after this call all share this one
        // counter.
        game = new GameObject("GameManager").AddComponent<GameSteps>();
        game.GameManag = step;
        return game;
    }

    void BuildSaltLevel(int step)
    {
        EngineLoop.Build(() =>
        {
            Game(step);
            saltGlow = Glow(salt = Lab.Thing("Salt", "Salt"));
            beakerLiquid = (beaker = Lab.Thing("Beaker", "Breaker")).AddComponent<Animation>();
            fireGlow = Glow(fire = Lab.Thing("Burner", "Fire"));
            hso = Lab.Thing("Sulphuric Acid", "HSO");
            benzaldehyde = Lab.Thing("Benzaldehyde", "Benzaldyhyde");
            acetone = Lab.Thing("Acetone", "Acetone");
            tube1Liquid = (tube1 = Lab.Thing("Tube 1", "Tube1")).AddComponent<Animation>();
            tube2Liquid = (tube2 = Lab.Thing("Tube 2", "Tube2")).AddComponent<Animation>();
            spoonGlow = Glow((spoon = Tool<SpoonAnimation>("Spoon")).gameObject);
            dropperGlow = Glow((dropper = Tool<DropperScript2>("Dropper")).gameObject);
            dropper.GetComponent<MouseTarget2D>().enabled = false;
            rod = Tool<GlassRoad2>("Glass Rod");

            reading = new GameObject("Balance Reading").AddComponent<Text>();
            balance = reading.gameObject.AddComponent<NumberCountAnimation>();
            // One GameSteps instance is shared by the balance, spoon, dropper and rod, so a step
            // advanced by one is seen by all the others.
            balance.GS = spoon.GS = dropper.GS = rod.GS = game;
            balance.gob = new GameObject("Tare Prompt");
            balance.gob2 = dropper.gameObject;
            balance.newpos = dropperReach;
            balance.MT = dropper.GetComponent<MouseTarget2D>();
            balance.CM = spoon;
            balance.glowscript = dropperGlow;
            balance.glowscript1 = fireGlow;
            balance.glowscript2 = spoonGlow;
            // saltGlow fills both the balance's glowscript3 slot and the spoon's glowscript, so
            // either of them can switch it.
            balance.glowscript3 = spoon.glowscript = saltGlow;
            spoon.UIText = reading;
            dropper.anim1 = rod.anim = beakerLiquid;
            dropper.anim2 = tube1Liquid;
            dropper.anim3 = tube2Liquid;
            rod.gob = new GameObject("Stir Hint");
            // Fill runs last, so it supplies only the parts that were not wired above.
            Fill(balance); Fill(spoon); Fill(dropper);
        });
        EngineLoop.Step();
    }

    [Fact]
    public void TheSpoonWeighsSaltIntoTheBeakerTheAcidAndStirsTurnItAndTheTubesGetBenzaldehydeAndAcetone()
    {
        BuildSaltLevel(0);
        balance.SetValue();
        EngineLoop.Run(0.5f);
        // Halfway through the count the reading parses, with the invariant culture, to a value
        // between 1 and 499 whatever the machine locale; after 2 s in all it settles on 500.0.
        Assert.InRange(float.Parse(reading.text, CultureInfo.InvariantCulture), 1f, 499f);
        EngineLoop.Run(1.5f);
        Assert.Equal("500.0", reading.text);

        // Starting from step 0, OnEndStep and the tare ResetValue together leave the reading at
        // 0.000, hide the tare prompt and put the step at 2.
        game.OnEndStep();
        balance.ResetValue();
        Assert.Equal("0.000", reading.text);
        Assert.False(balance.gob.activeSelf);
        Assert.Equal(2, game.GameManag);
        Touches(spoon, salt, "SpoonAnim", 3);
        Touches(spoon, beaker, "SpoonAnim2", 4);
        Assert.True(spoon.salt.isPlaying);
        // Act1 is invoked directly, as an animation event would invoke it, and the reading is
        // expected to show the spoonful as 1.0.
        EngineLoop.Call(spoon, "Act1", null);
        Assert.Equal("1.0", reading.text);
        balance.ResetValue();
        // Once the salt is in, the tare moves the step to 5, shows yesUI, and after two steps the
        // dropper has moved to dropperReach.
        Assert.Equal(5, game.GameManag);
        Assert.True(balance.yesUI.activeSelf);
        EngineLoop.Step(2);
        Assert.Equal(dropperReach, dropper.transform.position);

        // From step 5 the dropper visits the burner (to 6) and then the beaker (to 7).
        // DropAnimlevel21-0 here is distinct from the DropAnimlevel21 played at step 3 in the
        // acid-dropper test.
        Touches(dropper, fire, "DropAnimlevel22", 6);
        Touches(dropper, beaker, "DropAnimlevel21-0", 7);
        Assert.True(dropper.PS2.isPlaying);
        EngineLoop.Call(dropper, "AnimEvent", null);
        Assert.Equal("BreakerLiq2", beakerLiquid.LastPlayed);
        Touches(rod, beaker, "GlassRodAnim", 8);
        EngineLoop.Call(rod, "AnimEvent", null);
        Assert.Equal("BreakerLiq3", beakerLiquid.LastPlayed);
        // Jumping to step 11 skips the steps owned by other tools; the rod at the beaker then
        // gives 12 and hides the stir hint.
        game.GameManag = 11;
        Touches(rod, beaker, "GlassRodAnim", 12);
        Assert.False(rod.gob.activeSelf);

        // Third phase: the dropper goes from the beaker to tube1, then to benzaldehyde, then back
        // to tube1, covering steps 12 to 16; two animation events leave TubeLiqAnim1 on the tube
        // and gob shown.
        Touches(dropper, beaker, "DropAnimlevel33", 13);
        Touches(dropper, tube1, "DropAnimeLevel222", 14);
        EngineLoop.Call(dropper, "AnimEvent1", null);
        Assert.Equal("TubeLiqAnim", tube1Liquid.LastPlayed);
        Touches(dropper, benzaldehyde, "DropAnimeLevel333", 15);
        Touches(dropper, tube1, "DropAnimeLevel444", 16);
        EngineLoop.Call(dropper, "AnimEvent3", null);
        EngineLoop.Call(dropper, "AnimEvent4", null);
        Assert.Equal("TubeLiqAnim1", tube1Liquid.LastPlayed);
        Assert.True(dropper.gob.activeSelf);

        // The second tube repeats the pattern from step 17 with tube2 and acetone, ending at 21
        // with gob2 shown.
        game.GameManag = 17;
        Touches(dropper, beaker, "DropAnimlevel33", 18);
        Touches(dropper, tube2, "DropAnimeLevel222B", 19);
        Touches(dropper, acetone, "DropAnim2", 20);
        Touches(dropper, tube2, "DropAnimeLevel222BB", 21);
        EngineLoop.Call(dropper, "AnimEvent7", null);
        EngineLoop.Call(dropper, "AnimEvent8", null);
        Assert.Equal("TubeLiqAnim1", tube2Liquid.LastPlayed);
        Assert.True(dropper.gob2.activeSelf);
    }

    [Fact]
    public void TheMagnesiumSpoonAndTheSaltRodOfTheOtherLevelsWorkAtTheirSteps()
    {
        // These locals are assigned inside the Build callback, so they start as null here.
        SpoonScript2 spoon2 = null;
        GlassRodAnimtion saltRod = null;
        GameObject oldPrompt = null;
        EngineLoop.Build(() =>
        {
            Game(0);
            salt = Lab.Thing("Magnesium", "Salt");
            beaker = Lab.Thing("Beaker", "Breaker");
            spoon2 = Fill(Tool<SpoonScript2>("Spoon"));
            spoon2.GS = game;
            saltRod = Tool<GlassRodAnimtion>("Glass Rod");
            saltRod.GS = game;
            saltRod.gob = salt;
            saltRod.UIgob = oldPrompt = new GameObject("Stir Prompt");
            Fill(saltRod);
        });
        EngineLoop.Step();
        // From step 0, touching the magnesium gives step 1; the Act event then shows the spoon's
        // gob.
        Touches(spoon2, salt, "SpoonAnim3", 1);
        EngineLoop.Call(spoon2, "Act", null);
        Assert.True(spoon2.gob.activeSelf);
        // OnEndStep moves the counter on so that the beaker touch is accepted and gives step 3.
        game.OnEndStep();
        Touches(spoon2, beaker, "SpoonAnim4", 3);
        Assert.True(spoon2.salt.isPlaying);
        EngineLoop.Call(spoon2, "Act1", null);
        EngineLoop.Call(spoon2, "DeAct", null);
        Assert.Equal("Mangisom", spoon2.anim1.LastPlayed);
        Assert.False(spoon2.gob.activeSelf);

        // At step 11 the salt rod takes the beaker touch to 12; its two events play SaltAnim, hide
        // the salt and the old stir prompt, and show UIgob1.
        game.GameManag = 11;
        Touches(saltRod, beaker, "GlassRodAnim", 12);
        saltRod.AnimEvent();
        saltRod.DeActSalt();
        Assert.Equal("SaltAnim", saltRod.anim1.LastPlayed);
        Assert.False(salt.activeSelf || oldPrompt.activeSelf);
        Assert.True(saltRod.UIgob1.activeSelf);
    }

    [Fact]
    public void TheBalanceTareWaitsForTheSaltAndAnIdleLearnerGetsTheNextItemsGlowing()
    {
        // Starting at step 1, the tare is followed by 29.9 s of no input and nothing glows; 0.2 s
        // later (30.1 s in all) the spoon and salt both glow, so the idle limit falls between
        // those times.
        BuildSaltLevel(1);
        balance.ResetValue();
        EngineLoop.Run(29.9f);
        Assert.False(spoonGlow.IsGlowing || saltGlow.IsGlowing);
        EngineLoop.Run(0.2f);
        Assert.True(spoonGlow.IsGlowing && saltGlow.IsGlowing);
        // Touching the salt moves the step to 3 and stops the salt glow.
        Touches(spoon, salt, "SpoonAnim", 3);
        Assert.False(saltGlow.IsGlowing);

        // At step 4, before any salt is added, the tare must not advance, show yesUI or enable the
        // dropper's drag.
        game.GameManag = 4;
        balance.ResetValue();
        Assert.Equal(4, game.GameManag);
        Assert.False(balance.yesUI.activeSelf || balance.MT.enabled);
        EngineLoop.Call(spoon, "Act1", null);
        // After Act1 the tare is accepted, moving to 5. The burner touch, 10 s later, gives 6.
        balance.ResetValue();
        EngineLoop.Run(10f);
        Touches(dropper, fire, "DropAnimlevel22", 6);
        // By now 31 s have passed since the tare but only 21 s since the burner touch, and neither
        // the dropper nor the fire glows.
        EngineLoop.Run(21f);
        Assert.False(dropperGlow.IsGlowing || fireGlow.IsGlowing);
    }

    [Fact]
    public void TheAcidDropperTakesSulphuricAcidOnlyAtItsStepAndIgnoresOtherThings()
    {
        // At step 2 only sulphuric acid is accepted: touching the beaker or tube1 first plays no
        // clip.
        BuildSaltLevel(2);
        EngineLoop.Collide(dropper.gameObject, beaker);
        EngineLoop.Collide(dropper.gameObject, tube1);
        Assert.Null(Played(dropper));
        Touches(dropper, hso, "DropAnimlevel2", 3);
        // A second touch on the acid at step 3 is ignored, and the beaker then gives step 4 and
        // starts PS.
        EngineLoop.Collide(dropper.gameObject, hso);
        Touches(dropper, beaker, "DropAnimlevel21", 4);
        EngineLoop.Call(dropper, "AnimEvent", null);
        Assert.True(dropper.PS.isPlaying);
    }

    [Fact]
    public void TheTMPBalanceCountsToItsValueUpAndDownAndTaresToZero()
    {
        // NumberCountDNP works on a TextMeshProUGUI instead of a Text; it is added to the same
        // object so that its UIText can be found there.
        var counter = new GameObject("Balance Reading").AddComponent<TextMeshProUGUI>().gameObject.AddComponent<NumberCountDNP>();
        counter.mainvalue = 2.5f;
        // The first step runs start-up, before SetValue begins the count toward 2.5.
        EngineLoop.Step();
        counter.SetValue();
        EngineLoop.Step();
        // One step after SetValue the reading shows 1.0, and 0.3 s later it has reached 2.5;
        // lowering mainvalue to 0.5 counts down to it within another 0.3 s, and the tare shows
        // 0.000.
        Assert.Equal("1.0", counter.UIText.text);
        EngineLoop.Run(0.3f);
        Assert.Equal("2.5", counter.UIText.text);
        counter.mainvalue = 0.5f;
        counter.SetValue();
        EngineLoop.Run(0.3f);
        Assert.Equal("0.5", counter.UIText.text);
        counter.ResetValue();
        Assert.Equal("0.000", counter.UIText.text);
    }

    /// <summary>
    /// Stands in for a volume dialog: a hidden panel and hint, an input field and an OK button.
    /// Enter types first and then presses OK, so the button's listener reads the typed text.
    /// </summary>
    class Dialog
    {
        public GameObject Panel = Lab.Off("Volume"), Hint = Lab.Off("Hint");
        public TMP_InputField Field = new GameObject("Field").AddComponent<TMP_InputField>();
        public Button Ok = new GameObject("OK").AddComponent<Button>();

        public void Enter(string value)
        {
            Field.Type(value);
            Ok.Press();
        }
    }

    [Fact]
    public void EachBottleVisitAsksItsVolumeAndEachDispenseFillsTheBeakerOrATube()
    {
        PippetteScript pipette = null;
        TakeOff hsoCap = null, ethanolCap = null;
        GameObject ethanol = null;
        Dialog[] dialogs = null;
        // The pipette starts at rest, and newpos2 is set to the same point.
        var rest = new Vector3(2f, 0f, 0f);
        EngineLoop.Build(() =>
        {
            Game(5);
            hso = Lab.Thing("Sulphuric Acid", "HSO");
            hsoCap = Lab.Thing("HSO Cap").AddComponent<TakeOff>();
            ethanol = Lab.Thing("Ethanol", "Ethanol95");
            ethanolCap = Lab.Thing("Ethanol Cap").AddComponent<TakeOff>();
            beaker = Lab.Thing("Beaker", "Breaker");
            tube1 = Lab.Thing("Tube 1", "Tube1");
            tube2 = Lab.Thing("Tube 2", "Tube2");

            pipette = Tool<PippetteScript>("Pipette");
            pipette.transform.position = pipette.newpos2 = rest;
            pipette.GS = game;
            pipette.newpos = new Vector3(0f, 2f, 0f);
            pipette.newpos4 = new Vector3(1f, 2f, 0f);
            pipette.anim = pipette.GetComponent<Animation>();
            pipette.anim2 = Lab.Off("Beaker Liquid").AddComponent<Animation>();
            pipette.anim3 = tube1.AddComponent<Animation>();
            pipette.HSOmeoff = hsoCap;
            pipette.Ethanol95meoff = ethanolCap;
            pipette.gob2 = pipette.anim2.gameObject;

            dialogs = new[] { new Dialog(), new Dialog() };
            // The first dialog serves both gob and gob1, as well as gob11 and InputField1; the
            // second serves gob4, gob44 and InputField4.
            pipette.gob = pipette.gob1 = dialogs[0].Panel; pipette.gob11 = dialogs[0].Hint; pipette.InputField1 = dialogs[0].Field;
            pipette.gob4 = dialogs[1].Panel; pipette.gob44 = dialogs[1].Hint; pipette.InputField4 = dialogs[1].Field;
            var hsoVolume = dialogs[0].Panel.AddComponent<UIvolum>();
            var ethanolVolume = dialogs[1].Panel.AddComponent<UIvolum>();
            foreach (var volume in new[] { hsoVolume, ethanolVolume }) volume.anim = pipette.anim;
            hsoVolume.InputField = dialogs[0].Field;
            ethanolVolume.InputField = dialogs[1].Field;
            // The acid dialog's OK runs somefuntion and the ethanol dialog's runs somefuntion3,
            // matching the rows of the volume theory below.
            dialogs[0].Ok.onClick.AddListener(hsoVolume.somefuntion);
            dialogs[1].Ok.onClick.AddListener(ethanolVolume.somefuntion3);
            Fill(pipette);
        });
        EngineLoop.Step();

        // With the acid cap still on, touching the acid opens nothing and the step stays at 5.
        EngineLoop.Collide(pipette.gameObject, hso);
        Assert.False(dialogs[0].Panel.activeSelf);
        Assert.Equal(5, game.GameManag);
        // After the cap is clicked off, the same touch opens the dialog, moves the step to 6,
        // moves the pipette to newpos and disables its drag while the dialog is open.
        EngineLoop.Click(hsoCap.gameObject);
        EngineLoop.Collide(pipette.gameObject, hso);
        Assert.True(dialogs[0].Panel.activeSelf);
        Assert.Equal(6, game.GameManag);
        Assert.Equal(new Vector3(0f, 2f, 0f), pipette.transform.position);
        Assert.False(pipette.GetComponent<MouseTarget2D>().enabled);
        dialogs[0].Enter("5");
        Assert.Equal("PipetteAnim", Played(pipette));
        // The two events close the panel, clear the typed 5 from the field and give drag back; the
        // beaker touch then gives 7, starting the HSO particles and showing yesUI1.
        pipette.AnimEvent();
        pipette.AnimEvent1();
        Assert.False(dialogs[0].Panel.activeSelf);
        Assert.Equal("", dialogs[0].Field.text);
        Assert.True(pipette.GetComponent<MouseTarget2D>().enabled);
        Touches(pipette, beaker, "PipetteAnim1", 7);
        Assert.True(pipette.HSO.isPlaying && pipette.yesUI1.activeSelf);
        pipette.AnimEvent2();
        Assert.True(pipette.gob2.activeSelf);
        Assert.Equal("LiquidAim", pipette.anim2.LastPlayed);

        // Ethanol is tested from step 13: its cap, its dialog accepting 2, and tube1 at step 15,
        // whose event plays TubeLiqAnim on anim3.
        game.GameManag = 13;
        EngineLoop.Click(ethanolCap.gameObject);
        EngineLoop.Collide(pipette.gameObject, ethanol);
        Assert.True(dialogs[1].Panel.activeSelf);
        Assert.Equal(14, game.GameManag);
        dialogs[1].Enter("2");
        Assert.Equal("PipetteAnim3", Played(pipette));
        pipette.AnimEvent();
        pipette.AnimEvent1();
        Touches(pipette, tube1, "PipetteAnim4", 15);
        Assert.True(pipette.HSO1.isPlaying);
        pipette.AnimEvent3();
        Assert.Equal("TubeLiqAnim", pipette.anim3.LastPlayed);

        // At step 24 the tube2 touch gives 25 and sets triggers on two Animators that Fill
        // supplied.
        game.GameManag = 24;
        Touches(pipette, tube2, "PipetteAnim5", 25);
        Assert.Contains("StartAnim", pipette.anim222222.Triggers);
        Assert.Contains("stepOn", pipette.animr.Triggers);
    }

    /// <summary>
    /// Each row gives a check method, the only text it accepts, the pipette clip it plays and the
    /// field that holds its hint. Appending .0 gives a value that is numerically equal but must
    /// still be rejected.
    /// </summary>
    [Theory]
    [InlineData(typeof(UIvolum), "somefuntion", "5", "PipetteAnim", "gob")]
    [InlineData(typeof(UIvolum), "somefuntion1", "7", "PipetteAnim2", "gob1")]
    [InlineData(typeof(UIvolum), "somefuntion2", "25", "PipetteAnim3", "gob2")]
    [InlineData(typeof(UIvolum), "somefuntion3", "2", "PipetteAnim3", "gob3")]
    [InlineData(typeof(UIvolum), "somefuntion4", "2", "PipetteAnim3", "gob4")]
    [InlineData(typeof(UIVolume2), "somefuntion", "10", "PipetteAnim", "gob")]
    public void EachVolumeDialogTakesOnlyItsExactValue(System.Type type, string check, string value, string clip, string hintField)
    {
        var dialog = new Dialog();
        Animation pipette = Anim("Pipette"), hint = Anim("Hint");
        var volume = (Component)dialog.Panel.AddComponent(type);
        // Fields are set by name through Lab.Set, so each row can name a different hint field, gob
        // through gob4.
        foreach (var (field, set) in new (string, object)[] { ("anim", pipette), ("anim2", hint), ("InputField", dialog.Field), (hintField, dialog.Hint) })
            Lab.Set(volume, field, set);
        // Pressing OK invokes the row's check method by name through EngineLoop.Call.
        dialog.Ok.onClick.AddListener(() => EngineLoop.Call(volume, check, null));
        dialog.Enter(value + ".0");
        // A rejected value shows the hint and plays CorrectValumAnim on it, and the pipette plays
        // nothing.
        Assert.True(dialog.Hint.activeSelf);
        Assert.Equal("CorrectValumAnim", hint.LastPlayed);
        Assert.Null(pipette.LastPlayed);
        dialog.Enter(value);
        Assert.Equal(clip, pipette.LastPlayed);
    }

    [Fact]
    public void TheWaterPipetteAndTheAcidDropperOfTheOtherLevelsFillAndDispense()
    {
        PippetteScript2 pipette = null;
        pipet acidDropper = null;
        UIVolume2 volume = null;
        GameObject water = null, acid = null, testTube = null, trash = null;
        TakeOff acidCap = null;
        var origin = new Vector3(3f, 0f, 0f);
        EngineLoop.Build(() =>
        {
            Game(0);
            water = Lab.Thing("Distilled Water", "DistilledW");
            beakerLiquid = (beaker = Lab.Thing("Beaker", "Breaker")).AddComponent<Animation>();
            pipette = Tool<PippetteScript2>("Pipette");
            pipette.transform.position = pipette.orgin = origin;
            pipette.GS = game;
            pipette.anim = pipette.GetComponent<Animation>();
            pipette.anim1 = beakerLiquid;
            // gob and gob1 are the same hidden object, and the UIVolume2 added to it reads the
            // InputField1 that Fill created.
            pipette.gob = pipette.gob1 = Lab.Off("Water Volume");
            pipette.newpos = new Vector3(0f, 2f, 0f);
            Fill(pipette);
            volume = pipette.gob.AddComponent<UIVolume2>();
            volume.anim = pipette.anim;
            volume.InputField = pipette.InputField1;

            acid = Lab.Thing("Acid", "Acid1");
            acidCap = Lab.Thing("Acid Cap").AddComponent<TakeOff>();
            testTube = Lab.Thing("Test Tube", "TestTube", new Vector3(1f, 1f, 0f));
            trash = Lab.Thing("Bin", "trash");
            acidDropper = Tool<pipet>("Dropper");
            acidDropper.GameSteps = game;
            acidDropper.TestTube = testTube;
            acidDropper.TestTube_Liquid = new GameObject("Tube Liquid", typeof(MeshRenderer));
            acidDropper.Acid1_CAP = acidCap.gameObject;
            Fill(acidDropper);
        });
        EngineLoop.Step();
        // From step 0, touching the water opens the volume panel and gives step 1.
        EngineLoop.Collide(pipette.gameObject, water);
        Assert.True(pipette.gob.activeSelf);
        Assert.Equal(1, game.GameManag);
        // The text is typed and somefuntion is called directly, with no button in between.
        volume.InputField.Type("10");
        volume.somefuntion();
        Assert.Equal("PipetteAnim", Played(pipette));
        pipette.AnimEvent();
        pipette.AnimEvent1();
        // After the two events the pipette is back at its origin and the panel is closed; the
        // beaker touch then gives 2, starts Ps and plays BreakerLiq.
        Assert.Equal(origin, pipette.transform.position);
        Assert.False(pipette.gob.activeSelf);
        Touches(pipette, beaker, "PipetteAnim(2)-1", 2);
        Assert.True(pipette.Ps.isPlaying);
        Assert.Equal("BreakerLiq", beakerLiquid.LastPlayed);

        // At step 7 the capped acid is ignored: no clip plays and the step does not move.
        game.GameManag = 7;
        EngineLoop.Collide(acidDropper.gameObject, acid);
        Assert.Null(Played(acidDropper));
        Assert.Equal(7, game.GameManag);
        EngineLoop.Click(acidCap.gameObject);
        Touches(acidDropper, acid, "Dropper_Acid Anim", 8);
        EngineLoop.Call(acidDropper, "OnDropperEnterAcid1", null);
        Assert.True(acidDropper.Liquid.activeSelf);
        // Touching the test tube gives 9 and places the dropper 0.15 above it, so (1, 1, 0)
        // becomes (1, 1.15, 0), with Acid1_PS playing.
        EngineLoop.Collide(acidDropper.gameObject, testTube);
        Assert.Equal(9, game.GameManag);
        Assert.True(new Vector3(1f, 1.15f, 0f) == acidDropper.transform.position);
        Assert.True(acidDropper.Acid1_PS.isPlaying);
        // After 4.1 s the dropper's liquid is hidden and the tube liquid is colored (1, 0.6, 0,
        // 0.5), but drag stays off until somewhere between 4.1 s and 4.4 s.
        EngineLoop.Run(4.1f);
        Assert.False(acidDropper.Liquid.activeSelf);
        Assert.Equal(new Color(1f, 0.6f, 0f, 0.5f), acidDropper.TestTube_Liquid.GetComponent<MeshRenderer>().material.color);
        Assert.False(acidDropper.GetComponent<MouseTarget2D>().enabled);
        EngineLoop.Run(0.3f);
        Assert.True(acidDropper.GetComponent<MouseTarget2D>().enabled);
        // At step 10 the bin touch gives 11.
        game.GameManag = 10;
        EngineLoop.Collide(acidDropper.gameObject, trash);
        Assert.Equal(11, game.GameManag);
    }

    [Fact]
    public void TheTenMinuteCountdownShowsOnFourDigitsAndMovesTheStepOnOnceAtZero()
    {
        TimerCount timer = null;
        StartTimerT startTimer = null;
        // There are five texts, and index 2 is the separator, which Shown leaves out so that it
        // reads as four digits.
        var digits = new TextMeshProUGUI[5];
        EngineLoop.Build(() =>
        {
            Game(22);
            timer = new GameObject("Timer").AddComponent<TimerCount>();
            timer.GS = game;
            // At timespeed 50 each second of run takes about 50 s off the clock.
            timer.timespeed = 50f;
            timer.anim = timer.gameObject.AddComponent<Animation>();
            timer.gob1 = new GameObject("Waiting Task");
            Fill(timer);
            var names = new[] { "firstMinute", "secondMinute", "separator", "firstSecond", "secondSecond" };
            for (int i = 0; i < 5; i++) Lab.Set(timer, names[i], digits[i] = new GameObject(names[i]).AddComponent<TextMeshProUGUI>());
            startTimer = new GameObject("Heater").AddComponent<StartTimerT>();
            startTimer.gob = timer.gameObject;
            startTimer.TC = timer;
        });
        string Shown() { return digits[0].text + digits[1].text + digits[3].text + digits[4].text; }
        // Without a start the timer does nothing: the step stays 22 and the filled gob is hidden.
        EngineLoop.Step(2);
        Assert.Equal(22, game.GameManag);
        Assert.False(timer.gob.activeSelf);
        EngineLoop.Call(startTimer, "TimerStartt", null);
        EngineLoop.Step();
        // One step after start the clock shows 09:59. Five seconds later about 250 s are gone, so
        // 599 s becomes 349 s, shown as 0549.
        Assert.Equal("0959", Shown());
        Assert.Equal("TimerCount", timer.anim.LastPlayed);
        EngineLoop.Run(5f);
        Assert.Equal("0549", Shown());
        // The loop runs until the step reaches 23, bounded by 400; by then the digits show 0000
        // and gob is shown.
        Assert.True(EngineLoop.RunUntil(() => game.GameManag == 23, 400));
        Assert.Equal("0000", Shown());
        Assert.True(timer.gob.activeSelf);
        // Two steps later the first digit is disabled, and 0.6 s after that it is enabled again.
        EngineLoop.Step(2);
        Assert.False(digits[0].enabled);
        EngineLoop.Run(0.6f);
        Assert.True(digits[0].enabled);
        // Five more seconds leave the step at 23, so zero advances it only once; the waiting-task
        // object gob1 is hidden.
        EngineLoop.Run(5f);
        Assert.Equal(23, game.GameManag);
        Assert.False(timer.gob1.activeSelf);
    }

    [Fact]
    public void ThePanelsAndProgressFollowTheStepAndTheTubeButtonsShakeTheTubeAndMoveOn()
    {
        UIStepsGM panels = null;
        Animator progress = null;
        PressMeTube shake = null;
        EngineLoop.Build(() =>
        {
            Game(3);
            panels = new GameObject("Steps").AddComponent<UIStepsGM>();
            panels.GS = game;
            panels.gob = new GameObject("Part 1");
            Fill(panels);
            var control = new GameObject("Progress").AddComponent<StepsAnimationControl>();
            control.GM = game;
            control.anim = progress = control.gameObject.AddComponent<Animator>();
            shake = new GameObject("Shake Tube").AddComponent<PressMeTube>();
            shake.GS = game;
            shake.gob = new GameObject("Shake Button");
            Fill(shake);
        });
        EngineLoop.Step();
        // At step 3 neither the start panel nor any animator state is set; step 4 shows the panel
        // and enters OneToTwo, and step 12 swaps gob for gob1 and enters FourToFive.
        Assert.False(panels.start.activeSelf);
        Assert.Null(progress.CurrentState);
        game.GameManag = 4;
        EngineLoop.Step();
        Assert.True(panels.start.activeSelf);
        Assert.Equal("OneToTwo", progress.CurrentState);
        game.GameManag = 12;
        EngineLoop.Step();
        Assert.True(panels.gob1.activeSelf && !panels.gob.activeSelf);
        Assert.Equal("FourToFive", progress.CurrentState);

        // At step 16 DoWork plays Tubeshake and hides the shake button; one frame later the step
        // is 17 and start4 is shown.
        game.GameManag = 16;
        shake.DoWork();
        Assert.Equal("Tubeshake", shake.anim1.LastPlayed);
        Assert.False(shake.gob.activeSelf);
        EngineLoop.Step();
        Assert.Equal(17, game.GameManag);
        Assert.True(panels.start4.activeSelf);
        // At step 20 DoWork2 plays Tubeshake2, and the next frame shows gob3 and hides gob2.
        game.GameManag = 20;
        shake.DoWork2();
        EngineLoop.Step();
        Assert.Equal("Tubeshake2", shake.anim1.LastPlayed);
        Assert.True(panels.gob3.activeSelf && !panels.gob2.activeSelf);
    }

    [Fact]
    public void TestKeysJumpStepsAndTheBallAndWindowMoveOnAtTheirSteps()
    {
        scriptT ball = null;
        nevergonna window = null;
        EngineLoop.Build(() =>
        {
            // test_script sits on the GameManager object; Space jumps the step to 12 and W to 50,
            // with each key released before the next is pressed.
            Game(0).gameObject.AddComponent<test_script>();
            ball = Lab.Thing("Ball").AddComponent<scriptT>();
            ball.GS = game;
            ball.newpos = new Vector3(0f, 0f, 5f);
            ball.gob4 = new GameObject("Target 1");
            ball.gob5 = new GameObject("Target 1 Hitbox");
            // The window lives on ball.gob8, which Fill created, and it reuses the ball's filled
            // steps1 Animator and gob6 object.
            window = Fill(ball).gob8.AddComponent<nevergonna>();
            window.GS = game;
            window.steps = ball.steps1;
            window.gob = ball.gob6;
            window.gob1 = new GameObject("Target 2 Frame");
            Fill(window);
        });
        EngineLoop.Step();
        Input.SetKey(KeyCode.Space, true);
        EngineLoop.Step();
        Assert.Equal(12, game.GameManag);
        Input.SetKey(KeyCode.Space, false);
        Input.SetKey(KeyCode.W, true);
        EngineLoop.Step();
        Assert.Equal(50, game.GameManag);
        Input.SetKey(KeyCode.W, false);

        game.GameManag = 4;
        // At step 4 the first click gives 5 and moves the ball to newpos; the second gives 6,
        // shows gob8 and sends exactly one trigger, Open.
        EngineLoop.Click(ball.gameObject);
        Assert.Equal(5, game.GameManag);
        Assert.Equal(new Vector3(0f, 0f, 5f), ball.transform.position);
        Assert.False(ball.gob8.activeSelf);
        EngineLoop.Click(ball.gameObject);
        Assert.Equal(6, game.GameManag);
        Assert.True(ball.gob8.activeSelf);
        Assert.Equal(new[] { "Open" }, ball.steps1.Triggers);
        // 1.1 s later the first target is hidden and gob6 is shown.
        EngineLoop.Run(1.1f);
        Assert.False(ball.gob4.activeSelf);
        Assert.True(ball.gob6.activeSelf);

        // The window's animEvent gives 7, and 1.1 s later it hides gob6 and its frame and shows
        // gob2.
        EngineLoop.Call(window, "animEvent", null);
        Assert.Equal(7, game.GameManag);
        EngineLoop.Run(1.1f);
        Assert.False(ball.gob6.activeSelf || window.gob1.activeSelf);
        Assert.True(window.gob2.activeSelf);
    }

    [Fact]
    public void TheSolutionRisesAfterItsDelayToFullHeight()
    {
        var solution = new GameObject("Solution").AddComponent<RaisSolution>();
        Lab.Set(solution, "TimeToStart", 0.5f);
        // With a 0.5 s start delay the scale is still zero at 0.4 s. At 0.9 s y is partway up,
        // while x has jumped straight to 79.90419.
        EngineLoop.Run(0.4f);
        Assert.Equal(Vector3.zero, solution.transform.localScale);
        EngineLoop.Run(0.5f);
        Assert.InRange(solution.transform.localScale.y, 0.001f, 1f);
        Assert.Equal(79.90419f, solution.transform.localScale.x);
        // After 3 more seconds y has reached at least 8.596501, and it does not change over
        // another second.
        EngineLoop.Run(3f);
        float full = solution.transform.localScale.y;
        Assert.True(full >= 8.596501f);
        EngineLoop.Run(1f);
        Assert.Equal(full, solution.transform.localScale.y);
    }

    [Fact]
    public void DraggingTurnsTheFocusObjectAndItsUICopy()
    {
        var focus = Lab.Thing("Focus").AddComponent<Trun_Focus1>();
        focus.gameObject.AddComponent<dragRotate>();
        focus.dragGam = new GameObject("Model");
        focus.dragGamUI = new GameObject("Model UI");
        EngineLoop.Step();
        // Three held steps at Mouse X -2 leave the model at 30 degrees around y, and its UI copy
        // at the same angles.
        Input.SetAxis("Mouse X", -2f);
        EngineLoop.MouseDown(focus.gameObject);
        EngineLoop.Step(3);
        EngineLoop.MouseUp();
        Input.SetAxis("Mouse X", 0f);
        EngineLoop.Step();
        Assert.Equal(30f, focus.dragGam.transform.eulerAngles.y, 3);
        Assert.True(focus.dragGam.transform.eulerAngles == focus.dragGamUI.transform.eulerAngles);
    }
}
