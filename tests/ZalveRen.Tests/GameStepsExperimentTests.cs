using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameStepsExperimentTests : EngineTest
{
    GameSteps game;
    GameObject salt, beaker, fire, hso, benzaldehyde, acetone, tube1, tube2, tarePrompt, yes, tube1Result, tube2Result, stirHint;
    Text reading;
    NumberCountAnimation balance;
    SpoonAnimation spoon;
    DropperScript2 dropper;
    GlassRoad2 rod;
    Animation beakerLiquid, tube1Liquid, tube2Liquid;
    GlowVfx saltGlow, spoonGlow, dropperGlow, fireGlow;
    readonly Vector3 dropperReach = new Vector3(0f, 1f, 0f);

    static GameObject Off(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static Animation Anim(string name) { return new GameObject(name).AddComponent<Animation>(); }

    static ParticleSystem Particles(string name) { return new GameObject(name).AddComponent<ParticleSystem>(); }

    static GlowVfx Glow(GameObject go)
    {
        var glow = go.AddComponent<GlowVfx>();
        glow.enabled = false;
        return glow;
    }

    static T Tool<T>(string name) where T : Component
    {
        var go = Lab.Thing(name);
        go.AddComponent<Animation>();
        return go.AddComponent<T>();
    }

    static string Played(Component c) { return c.GetComponent<Animation>().LastPlayed; }

    void Touches(Component tool, GameObject thing, string clip, int step)
    {
        EngineLoop.Collide(tool.gameObject, thing);
        Assert.Equal(clip, Played(tool));
        Assert.Equal(step, game.GameManag);
    }

    GameSteps Game(int step)
    {
        game = new GameObject("GameManager").AddComponent<GameSteps>();
        game.GameManag = step;
        return game;
    }

    // The salt level: the beaker on the balance, the spoon, the acid dropper, the glass rod and two tubes.
    void BuildSaltLevel(int step)
    {
        EngineLoop.Build(() =>
        {
            Game(step);
            salt = Lab.Thing("Salt", "Salt");
            saltGlow = Glow(salt);
            beaker = Lab.Thing("Beaker", "Breaker");
            beakerLiquid = beaker.AddComponent<Animation>();
            fire = Lab.Thing("Burner", "Fire");
            fireGlow = Glow(fire);
            hso = Lab.Thing("Sulphuric Acid", "HSO");
            benzaldehyde = Lab.Thing("Benzaldehyde", "Benzaldyhyde");
            acetone = Lab.Thing("Acetone", "Acetone");
            tube1 = Lab.Thing("Tube 1", "Tube1");
            tube1Liquid = tube1.AddComponent<Animation>();
            tube2 = Lab.Thing("Tube 2", "Tube2");
            tube2Liquid = tube2.AddComponent<Animation>();

            spoon = Tool<SpoonAnimation>("Spoon");
            spoonGlow = Glow(spoon.gameObject);
            dropper = Tool<DropperScript2>("Dropper");
            dropperGlow = Glow(dropper.gameObject);
            dropper.gameObject.AddComponent<MouseTarget2D>().enabled = false;
            rod = Tool<GlassRoad2>("Glass Rod");

            reading = new GameObject("Balance Reading").AddComponent<Text>();
            balance = reading.gameObject.AddComponent<NumberCountAnimation>();
            balance.GS = game;
            balance.gob = tarePrompt = new GameObject("Tare Prompt");
            balance.yesUI = yes = Off("Well Done");
            balance.gob2 = dropper.gameObject;
            balance.newpos = dropperReach;
            balance.MT = dropper.GetComponent<MouseTarget2D>();
            balance.CM = spoon;
            balance.glowscript = dropperGlow;
            balance.glowscript1 = fireGlow;
            balance.glowscript2 = spoonGlow;
            balance.glowscript3 = saltGlow;

            spoon.GS = game;
            spoon.salt = Particles("Salt Pour");
            spoon.gob = Off("Salt On Spoon");
            spoon.gob1 = Off("Salt In Beaker");
            spoon.gob3 = Off("Mass Label");
            spoon.UIText = reading;
            spoon.UIText1 = new GameObject("Notebook Mass").AddComponent<Text>();
            spoon.glowscript = saltGlow;

            dropper.GS = game;
            dropper.anim1 = beakerLiquid;
            dropper.anim2 = tube1Liquid;
            dropper.anim3 = tube2Liquid;
            dropper.PS = Particles("Acid Drops");
            dropper.PS2 = Particles("Beaker Drops");
            dropper.PS3 = Particles("Tube 1 Drops");
            dropper.PS4 = Particles("Tube 2 Drops");
            dropper.gob = tube1Result = Off("Tube 1 Result");
            dropper.gob2 = tube2Result = Off("Tube 2 Result");

            rod.GS = game;
            rod.anim = beakerLiquid;
            rod.gob = stirHint = new GameObject("Stir Hint");
        });
        EngineLoop.Step();
    }

    [Fact]
    public void TheSpoonWeighsSaltIntoTheBeakerTheAcidAndStirsTurnItAndTheTubesGetBenzaldehydeAndAcetone()
    {
        BuildSaltLevel(0);
        balance.SetValue();
        EngineLoop.Run(0.5f);
        Assert.InRange(float.Parse(reading.text, CultureInfo.InvariantCulture), 1f, 499f);
        EngineLoop.Run(1.5f);
        Assert.Equal("500.0", reading.text);

        game.OnEndStep();
        balance.ResetValue();
        Assert.Equal("0.000", reading.text);
        Assert.False(tarePrompt.activeSelf);
        Assert.Equal(2, game.GameManag);
        Touches(spoon, salt, "SpoonAnim", 3);
        Touches(spoon, beaker, "SpoonAnim2", 4);
        Assert.True(spoon.salt.isPlaying);
        EngineLoop.Call(spoon, "Act1", null);
        Assert.Equal("1.0", reading.text);
        balance.ResetValue();
        Assert.Equal("0.000", reading.text);
        Assert.Equal(5, game.GameManag);
        Assert.True(yes.activeSelf);
        EngineLoop.Step(2);
        Assert.Equal(dropperReach, dropper.transform.position);

        Touches(dropper, fire, "DropAnimlevel22", 6);
        Touches(dropper, beaker, "DropAnimlevel21-0", 7);
        Assert.True(dropper.PS2.isPlaying);
        EngineLoop.Call(dropper, "AnimEvent", null);
        Assert.Equal("BreakerLiq2", beakerLiquid.LastPlayed);
        Touches(rod, beaker, "GlassRodAnim", 8);
        EngineLoop.Call(rod, "AnimEvent", null);
        Assert.Equal("BreakerLiq3", beakerLiquid.LastPlayed);
        Touches(dropper, beaker, "DropAnimlevel21-0", 9);
        Touches(rod, beaker, "GlassRodAnim", 10);
        EngineLoop.Call(rod, "AnimEvent", null);
        Assert.Equal("BreakerLiq4", beakerLiquid.LastPlayed);
        Touches(dropper, beaker, "DropAnimlevel21-0", 11);
        Touches(rod, beaker, "GlassRodAnim", 12);
        Assert.False(stirHint.activeSelf);

        Touches(dropper, beaker, "DropAnimlevel33", 13);
        Touches(dropper, tube1, "DropAnimeLevel222", 14);
        EngineLoop.Call(dropper, "AnimEvent1", null);
        Assert.Equal("TubeLiqAnim", tube1Liquid.LastPlayed);
        Touches(dropper, benzaldehyde, "DropAnimeLevel333", 15);
        Touches(dropper, tube1, "DropAnimeLevel444", 16);
        EngineLoop.Call(dropper, "AnimEvent3", null);
        EngineLoop.Call(dropper, "AnimEvent4", null);
        Assert.Equal("TubeLiqAnim1", tube1Liquid.LastPlayed);
        Assert.True(tube1Result.activeSelf);

        game.GameManag = 17;
        Touches(dropper, beaker, "DropAnimlevel33", 18);
        Touches(dropper, tube2, "DropAnimeLevel222B", 19);
        Touches(dropper, acetone, "DropAnim2", 20);
        Touches(dropper, tube2, "DropAnimeLevel222BB", 21);
        EngineLoop.Call(dropper, "AnimEvent7", null);
        EngineLoop.Call(dropper, "AnimEvent8", null);
        Assert.Equal("TubeLiqAnim1", tube2Liquid.LastPlayed);
        Assert.True(tube2Result.activeSelf);
    }

    [Fact]
    public void TheMagnesiumSpoonAndTheSaltRodOfTheOtherLevelsWorkAtTheirSteps()
    {
        SpoonScript2 spoon2 = null;
        GlassRodAnimtion saltRod = null;
        GameObject spoonSalt = null, oldPrompt = null, newPrompt = null;
        Animation magnesium = null, saltPile = null;
        EngineLoop.Build(() =>
        {
            Game(0);
            salt = Lab.Thing("Magnesium", "Salt");
            beaker = Lab.Thing("Beaker", "Breaker");
            spoon2 = Tool<SpoonScript2>("Spoon");
            spoon2.GS = game;
            spoon2.anim1 = magnesium = Anim("Magnesium In Beaker");
            spoon2.salt = Particles("Magnesium Pour");
            spoon2.gob = spoonSalt = Off("Magnesium On Spoon");
            saltRod = Tool<GlassRodAnimtion>("Glass Rod");
            saltRod.GS = game;
            saltRod.anim1 = saltPile = Anim("Salt Pile");
            saltRod.gob = salt;
            saltRod.UIgob = oldPrompt = new GameObject("Stir Prompt");
            saltRod.UIgob1 = newPrompt = Off("Next Prompt");
        });
        EngineLoop.Step();
        Touches(spoon2, salt, "SpoonAnim3", 1);
        EngineLoop.Call(spoon2, "Act", null);
        Assert.True(spoonSalt.activeSelf);
        game.OnEndStep();
        Touches(spoon2, beaker, "SpoonAnim4", 3);
        Assert.True(spoon2.salt.isPlaying);
        EngineLoop.Call(spoon2, "Act1", null);
        EngineLoop.Call(spoon2, "DeAct", null);
        Assert.Equal("Mangisom", magnesium.LastPlayed);
        Assert.False(spoonSalt.activeSelf);

        game.GameManag = 11;
        Touches(saltRod, beaker, "GlassRodAnim", 12);
        saltRod.AnimEvent();
        saltRod.DeActSalt();
        Assert.Equal("SaltAnim", saltPile.LastPlayed);
        Assert.False(salt.activeSelf || oldPrompt.activeSelf);
        Assert.True(newPrompt.activeSelf);
    }

    [Fact]
    public void TheBalanceTareWaitsForTheSaltAndAnIdleLearnerGetsTheNextItemsGlowing()
    {
        BuildSaltLevel(1);
        balance.ResetValue();
        EngineLoop.Run(29.9f);
        Assert.False(spoonGlow.IsGlowing || saltGlow.IsGlowing);
        EngineLoop.Run(0.2f);
        Assert.True(spoonGlow.IsGlowing && saltGlow.IsGlowing);
        Touches(spoon, salt, "SpoonAnim", 3);
        Assert.False(saltGlow.IsGlowing);

        game.GameManag = 4;
        balance.ResetValue();
        Assert.Equal(4, game.GameManag);
        Assert.False(yes.activeSelf || balance.MT.enabled);
        EngineLoop.Call(spoon, "Act1", null);
        balance.ResetValue();
        Assert.Equal(5, game.GameManag);
        EngineLoop.Run(10f);
        Touches(dropper, fire, "DropAnimlevel22", 6);
        EngineLoop.Run(21f);
        Assert.False(dropperGlow.IsGlowing || fireGlow.IsGlowing);
    }

    [Fact]
    public void TheAcidDropperTakesSulphuricAcidOnlyAtItsStepAndIgnoresOtherThings()
    {
        BuildSaltLevel(2);
        EngineLoop.Collide(dropper.gameObject, beaker);
        EngineLoop.Collide(dropper.gameObject, tube1);
        Assert.Null(Played(dropper));
        Touches(dropper, hso, "DropAnimlevel2", 3);
        EngineLoop.Collide(dropper.gameObject, hso);
        Assert.Equal(3, game.GameManag);
        Touches(dropper, beaker, "DropAnimlevel21", 4);
        EngineLoop.Call(dropper, "AnimEvent", null);
        Assert.True(dropper.PS.isPlaying);
        Assert.Equal("BreakerLiq2", beakerLiquid.LastPlayed);
    }

    [Fact]
    public void TheTMPBalanceCountsToItsValueUpAndDownAndTaresToZero()
    {
        NumberCountDNP counter = null;
        EngineLoop.Build(() =>
        {
            counter = new GameObject("Balance Reading").AddComponent<TextMeshProUGUI>().gameObject.AddComponent<NumberCountDNP>();
            counter.mainvalue = 2.5f;
        });
        EngineLoop.Step();
        counter.SetValue();
        EngineLoop.Step();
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

    // A volume dialog: its panel, its field and OK button, and the hint shown on a wrong value.
    class Dialog
    {
        public GameObject Panel, Hint;
        public TMP_InputField Field;
        public Button Ok;

        public Dialog(string name)
        {
            Panel = Off(name);
            Field = new GameObject(name + " Field").AddComponent<TMP_InputField>();
            Field.transform.SetParent(Panel.transform);
            Ok = new GameObject(name + " OK").AddComponent<Button>();
            Ok.transform.SetParent(Panel.transform);
            Hint = Off(name + " Hint");
        }

        public void Enter(string value)
        {
            Field.Type(value);
            Ok.Press();
        }
    }

    UIvolum Volume(Dialog dialog, Animation pipette, Animation hint)
    {
        var volume = dialog.Panel.AddComponent<UIvolum>();
        volume.anim = pipette;
        volume.anim2 = hint;
        volume.InputField = dialog.Field;
        return volume;
    }

    [Fact]
    public void EachBottleVisitAsksItsVolumeAndEachDispenseFillsTheBeakerOrATube()
    {
        PippetteScript pipette = null;
        TakeOff hsoCap = null, ethanolCap = null;
        GameObject ethanol = null, beakerWater = null, yesUI = null;
        Dialog hsoDialog = null, ethanolDialog = null;
        Animation hint = null;
        Animator progress = null, table = null;
        var rest = new Vector3(2f, 0f, 0f);
        EngineLoop.Build(() =>
        {
            Game(5);
            hso = Lab.Thing("Sulphuric Acid", "HSO");
            hsoCap = Lab.Thing("HSO Cap").AddComponent<TakeOff>();
            ethanol = Lab.Thing("Ethanol", "Ethanol95");
            ethanolCap = Lab.Thing("Ethanol Cap").AddComponent<TakeOff>();
            beaker = Lab.Thing("Beaker", "Breaker");
            beakerWater = Off("Beaker Liquid");
            beakerLiquid = beakerWater.AddComponent<Animation>();
            tube1 = Lab.Thing("Tube 1", "Tube1");
            tube1Liquid = tube1.AddComponent<Animation>();
            tube2 = Lab.Thing("Tube 2", "Tube2");
            hint = Anim("Volume Hint Animation");

            pipette = Tool<PippetteScript>("Pipette");
            pipette.transform.position = rest;
            pipette.gameObject.AddComponent<MouseTarget2D>();
            pipette.gameObject.AddComponent<OutLineManager>();
            pipette.GS = game;
            pipette.newpos = new Vector3(0f, 2f, 0f);
            pipette.newpos2 = rest;
            pipette.newpos4 = new Vector3(1f, 2f, 0f);
            pipette.anim = pipette.GetComponent<Animation>();
            pipette.anim2 = beakerLiquid;
            pipette.anim3 = tube1Liquid;
            pipette.animr = progress = new GameObject("Progress").AddComponent<Animator>();
            pipette.anim222222 = table = new GameObject("Closing").AddComponent<Animator>();
            pipette.HSOmeoff = hsoCap;
            pipette.Ethanol95meoff = ethanolCap;
            pipette.HSO = Particles("Acid Stream");
            pipette.HSO1 = Particles("Tube 1 Stream");
            pipette.HSO2 = Particles("Tube 2 Stream");
            pipette.gob2 = beakerWater;
            pipette.yesUI1 = yesUI = Off("Well Done");

            hsoDialog = new Dialog("HSO Volume");
            ethanolDialog = new Dialog("Ethanol Volume");
            var dialogs = new[] { hsoDialog, new Dialog("Water Volume"), ethanolDialog, new Dialog("Ethanol Again Volume"), new Dialog("Empty Bottle Volume") };
            // The HSO dialog is shown as gob and hidden as gob1 (its hint as gob11), and so on.
            pipette.gob = pipette.gob1 = hsoDialog.Panel;
            pipette.gob11 = hsoDialog.Hint;
            pipette.InputField1 = hsoDialog.Field;
            pipette.gob3 = dialogs[1].Panel; pipette.gob33 = dialogs[1].Hint; pipette.InputField3 = dialogs[1].Field;
            pipette.gob4 = ethanolDialog.Panel; pipette.gob44 = ethanolDialog.Hint; pipette.InputField4 = ethanolDialog.Field;
            pipette.gob5 = dialogs[3].Panel; pipette.gob55 = dialogs[3].Hint; pipette.InputField5 = dialogs[3].Field;
            pipette.gob6 = dialogs[4].Panel; pipette.gob66 = dialogs[4].Hint; pipette.InputField6 = dialogs[4].Field;

            var hsoVolume = Volume(hsoDialog, pipette.anim, hint);
            hsoVolume.gob = hsoDialog.Hint;
            hsoDialog.Ok.onClick.AddListener(hsoVolume.somefuntion);
            var ethanolVolume = Volume(ethanolDialog, pipette.anim, hint);
            ethanolVolume.gob3 = ethanolDialog.Hint;
            ethanolDialog.Ok.onClick.AddListener(ethanolVolume.somefuntion3);
        });
        EngineLoop.Step();

        EngineLoop.Click(hsoCap.gameObject);
        EngineLoop.Collide(pipette.gameObject, hso);
        Assert.True(hsoDialog.Panel.activeSelf);
        Assert.Equal(6, game.GameManag);
        Assert.Equal(new Vector3(0f, 2f, 0f), pipette.transform.position);
        Assert.False(pipette.GetComponent<MouseTarget2D>().enabled);
        hsoDialog.Enter("4");
        Assert.True(hsoDialog.Hint.activeSelf);
        Assert.Equal("CorrectValumAnim", hint.LastPlayed);
        hsoDialog.Enter("5");
        Assert.Equal("PipetteAnim", Played(pipette));
        pipette.AnimEvent();
        pipette.AnimEvent1();
        Assert.False(hsoDialog.Panel.activeSelf || hsoDialog.Hint.activeSelf);
        Assert.Equal("", hsoDialog.Field.text);
        Assert.True(pipette.GetComponent<MouseTarget2D>().enabled);
        Touches(pipette, beaker, "PipetteAnim1", 7);
        Assert.True(pipette.HSO.isPlaying && yesUI.activeSelf);
        pipette.AnimEvent2();
        Assert.True(beakerWater.activeSelf);
        Assert.Equal("LiquidAim", beakerLiquid.LastPlayed);

        game.GameManag = 13;
        EngineLoop.Click(ethanolCap.gameObject);
        EngineLoop.Collide(pipette.gameObject, ethanol);
        Assert.True(ethanolDialog.Panel.activeSelf);
        Assert.Equal(14, game.GameManag);
        ethanolDialog.Enter("2");
        Assert.Equal("PipetteAnim3", Played(pipette));
        pipette.AnimEvent();
        pipette.AnimEvent1();
        Touches(pipette, tube1, "PipetteAnim4", 15);
        Assert.True(pipette.HSO1.isPlaying);
        pipette.AnimEvent3();
        Assert.Equal("TubeLiqAnim", tube1Liquid.LastPlayed);

        game.GameManag = 24;
        Touches(pipette, tube2, "PipetteAnim5", 25);
        Assert.Contains("StartAnim", table.Triggers);
        Assert.Contains("stepOn", progress.Triggers);
    }

    [Theory]
    [InlineData("somefuntion", "5", "PipetteAnim", "gob")]
    [InlineData("somefuntion1", "7", "PipetteAnim2", "gob1")]
    [InlineData("somefuntion2", "25", "PipetteAnim3", "gob2")]
    [InlineData("somefuntion3", "2", "PipetteAnim3", "gob3")]
    [InlineData("somefuntion4", "2", "PipetteAnim3", "gob4")]
    [InlineData("UIVolume2", "10", "PipetteAnim", "gob")]
    public void EachVolumeDialogTakesOnlyItsExactValue(string check, string value, string clip, string hintField)
    {
        Dialog dialog = null;
        Animation pipette = null, hint = null;
        EngineLoop.Build(() =>
        {
            dialog = new Dialog("Volume");
            pipette = Anim("Pipette");
            hint = Anim("Hint");
            Component volume;
            if (check == "UIVolume2")
            {
                var two = dialog.Panel.AddComponent<UIVolume2>();
                two.anim = pipette; two.anim2 = hint; two.InputField = dialog.Field;
                dialog.Ok.onClick.AddListener(two.somefuntion);
                volume = two;
            }
            else
            {
                var one = Volume(dialog, pipette, hint);
                dialog.Ok.onClick.AddListener(() => EngineLoop.Call(one, check, null));
                volume = one;
            }
            Lab.Set(volume, hintField, dialog.Hint);
        });
        dialog.Panel.SetActive(true);
        dialog.Enter(value + ".0");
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
        GameObject water = null, dialog = null, acid = null, testTube = null, drawnAcid = null, trash = null;
        TakeOff acidCap = null;
        MeshRenderer tubeLiquid = null;
        var origin = new Vector3(3f, 0f, 0f);
        EngineLoop.Build(() =>
        {
            Game(0);
            water = Lab.Thing("Distilled Water", "DistilledW");
            beaker = Lab.Thing("Beaker", "Breaker");
            beakerLiquid = beaker.AddComponent<Animation>();
            pipette = Tool<PippetteScript2>("Pipette");
            pipette.gameObject.AddComponent<MouseTarget2D>();
            pipette.gameObject.AddComponent<OutLineManager>();
            pipette.transform.position = origin;
            pipette.GS = game;
            pipette.anim = pipette.GetComponent<Animation>();
            pipette.anim1 = beakerLiquid;
            pipette.gob = pipette.gob1 = dialog = Off("Water Volume");
            pipette.gob11 = Off("Water Hint");
            pipette.orgin = origin;
            pipette.newpos = new Vector3(0f, 2f, 0f);
            pipette.InputField1 = new GameObject("Water Field").AddComponent<TMP_InputField>();
            pipette.Ps = Particles("Water Stream");
            volume = dialog.AddComponent<UIVolume2>();
            volume.anim = pipette.anim;
            volume.anim2 = Anim("Hint");
            volume.gob = pipette.gob11;
            volume.InputField = pipette.InputField1;

            acid = Lab.Thing("Acid", "Acid1");
            acidCap = Lab.Thing("Acid Cap").AddComponent<TakeOff>();
            testTube = Lab.Thing("Test Tube", "TestTube", new Vector3(1f, 1f, 0f));
            tubeLiquid = new GameObject("Tube Liquid").AddComponent<MeshRenderer>();
            trash = Lab.Thing("Bin", "trash");
            acidDropper = Tool<pipet>("Dropper");
            acidDropper.gameObject.AddComponent<MouseTarget2D>();
            acidDropper.GameSteps = game;
            acidDropper.Liquid = drawnAcid = Off("Drawn Acid");
            acidDropper.TestTube = testTube;
            acidDropper.TestTube_Liquid = tubeLiquid.gameObject;
            acidDropper.Acid1_CAP = acidCap.gameObject;
            acidDropper.Acid1_PS = Particles("Acid Drops");
        });
        EngineLoop.Step();
        EngineLoop.Collide(pipette.gameObject, water);
        Assert.True(dialog.activeSelf);
        Assert.Equal(1, game.GameManag);
        volume.InputField.Type("10");
        volume.somefuntion();
        Assert.Equal("PipetteAnim", Played(pipette));
        pipette.AnimEvent();
        pipette.AnimEvent1();
        Assert.Equal(origin, pipette.transform.position);
        Assert.False(dialog.activeSelf);
        Touches(pipette, beaker, "PipetteAnim(2)-1", 2);
        Assert.True(pipette.Ps.isPlaying);
        Assert.Equal("BreakerLiq", beakerLiquid.LastPlayed);

        game.GameManag = 7;
        EngineLoop.Click(acidCap.gameObject);
        Touches(acidDropper, acid, "Dropper_Acid Anim", 8);
        EngineLoop.Call(acidDropper, "OnDropperEnterAcid1", null);
        Assert.True(drawnAcid.activeSelf);
        EngineLoop.Collide(acidDropper.gameObject, testTube);
        Assert.Equal(9, game.GameManag);
        Assert.True(new Vector3(1f, 1.15f, 0f) == acidDropper.transform.position);
        Assert.True(acidDropper.Acid1_PS.isPlaying);
        EngineLoop.Run(4.1f);
        Assert.False(drawnAcid.activeSelf);
        Assert.Equal(new Color(1f, 0.6f, 0f, 0.5f), tubeLiquid.material.color);
        Assert.False(acidDropper.GetComponent<MouseTarget2D>().enabled);
        EngineLoop.Run(0.3f);
        Assert.True(acidDropper.GetComponent<MouseTarget2D>().enabled);
        game.GameManag = 10;
        EngineLoop.Collide(acidDropper.gameObject, trash);
        Assert.Equal(11, game.GameManag);
    }

    [Fact]
    public void ABottleWithItsCapOnGivesNothing()
    {
        PippetteScript pipette = null;
        pipet acidDropper = null;
        GameObject acid = null, dialog = null;
        EngineLoop.Build(() =>
        {
            Game(5);
            hso = Lab.Thing("Sulphuric Acid", "HSO");
            pipette = Tool<PippetteScript>("Pipette");
            pipette.GS = game;
            pipette.HSOmeoff = Lab.Thing("HSO Cap").AddComponent<TakeOff>();
            pipette.gob = dialog = Off("HSO Volume");
            acid = Lab.Thing("Acid", "Acid1");
            acidDropper = Tool<pipet>("Dropper");
            acidDropper.GameSteps = game;
            acidDropper.Acid1_CAP = Lab.Thing("Acid Cap").AddComponent<TakeOff>().gameObject;
        });
        EngineLoop.Step();
        EngineLoop.Collide(pipette.gameObject, hso);
        Assert.False(dialog.activeSelf);
        Assert.Equal(5, game.GameManag);
        game.GameManag = 7;
        EngineLoop.Collide(acidDropper.gameObject, acid);
        Assert.Null(Played(acidDropper));
        Assert.Equal(7, game.GameManag);
    }

    TimerCount timer;
    StartTimerT startTimer;
    GameObject timerPanel, timeUp, task;
    TextMeshProUGUI[] digits;

    void BuildTimer(int step, bool panelShown)
    {
        EngineLoop.Build(() =>
        {
            Game(step);
            timerPanel = new GameObject("Timer");
            timer = timerPanel.AddComponent<TimerCount>();
            timer.GS = game;
            timer.timespeed = 50f;
            timer.anim = timerPanel.AddComponent<Animation>();
            timer.gob = timeUp = Off("Time Up");
            timer.gob1 = task = new GameObject("Waiting Task");
            digits = new TextMeshProUGUI[5];
            var names = new[] { "firstMinute", "secondMinute", "separator", "firstSecond", "secondSecond" };
            for (int i = 0; i < 5; i++)
            {
                digits[i] = new GameObject(names[i]).AddComponent<TextMeshProUGUI>();
                Lab.Set(timer, names[i], digits[i]);
            }
            timerPanel.SetActive(panelShown);
            startTimer = new GameObject("Heater").AddComponent<StartTimerT>();
            startTimer.gob = timerPanel;
            startTimer.TC = timer;
        });
    }

    string Shown() { return digits[0].text + digits[1].text + digits[3].text + digits[4].text; }

    [Fact]
    public void TheTenMinuteCountdownShowsOnFourDigitsAndMovesTheStepOnOnceAtZero()
    {
        BuildTimer(22, false);
        EngineLoop.Step();
        EngineLoop.Call(startTimer, "TimerStartt", null);
        EngineLoop.Step();
        Assert.Equal("0959", Shown());
        Assert.Equal("TimerCount", timer.anim.LastPlayed);
        EngineLoop.Run(5f);
        Assert.Equal("0549", Shown());
        Assert.True(EngineLoop.RunUntil(() => game.GameManag == 23, 400));
        Assert.Equal("0000", Shown());
        Assert.True(timeUp.activeSelf);
        EngineLoop.Step(2);
        Assert.False(digits[0].enabled);
        EngineLoop.Run(0.6f);
        Assert.True(digits[0].enabled);
        EngineLoop.Run(5f);
        Assert.Equal(23, game.GameManag);
        Assert.False(task.activeSelf);
    }

    [Fact]
    public void ATimerNeverStartedMovesNoStep()
    {
        BuildTimer(3, true);
        EngineLoop.Run(2f);
        Assert.Equal(3, game.GameManag);
        Assert.False(timeUp.activeSelf);
    }

    [Fact]
    public void ThePanelsAndProgressFollowTheStepAndTheTubeButtonsShakeTheTubeAndMoveOn()
    {
        GameObject first = null, second = null, third = null, fourth = null, heatPanel = null, tubePanel = null, shakeButton = null;
        Animator progress = null;
        Animation tube = null;
        PressMeTube shake = null;
        EngineLoop.Build(() =>
        {
            Game(3);
            var panels = new GameObject("Steps").AddComponent<UIStepsGM>();
            panels.GS = game;
            panels.gob = first = new GameObject("Part 1");
            panels.gob1 = second = Off("Part 2");
            panels.gob2 = third = Off("Part 3");
            panels.gob3 = fourth = Off("Part 4");
            panels.start = heatPanel = Off("Start 1");
            panels.start1 = Off("Start 2");
            panels.start2 = Off("Start 3");
            panels.start3 = Off("Start 4");
            panels.start4 = tubePanel = Off("Start 5");
            panels.start5 = Off("Start 6");
            var control = new GameObject("Progress").AddComponent<StepsAnimationControl>();
            control.GM = game;
            control.anim = progress = control.gameObject.AddComponent<Animator>();
            tube = Anim("Tube");
            shake = new GameObject("Shake Tube").AddComponent<PressMeTube>();
            shake.GS = game;
            shake.anim1 = tube;
            shake.gob = shakeButton = new GameObject("Shake Button");
        });
        EngineLoop.Step();
        Assert.False(heatPanel.activeSelf);
        Assert.Null(progress.CurrentState);
        game.GameManag = 4;
        EngineLoop.Step();
        Assert.True(heatPanel.activeSelf);
        Assert.Equal("OneToTwo", progress.CurrentState);
        game.GameManag = 12;
        EngineLoop.Step();
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);
        Assert.Equal("FourToFive", progress.CurrentState);
        game.GameManag = 13;
        EngineLoop.Step();
        Assert.True(third.activeSelf && !second.activeSelf);
        Assert.Equal("FiveToSix", progress.CurrentState);

        game.GameManag = 16;
        shake.DoWork();
        Assert.Equal("Tubeshake", tube.LastPlayed);
        Assert.False(shakeButton.activeSelf);
        EngineLoop.Step();
        Assert.Equal(17, game.GameManag);
        Assert.True(tubePanel.activeSelf);
        game.GameManag = 20;
        shake.DoWork2();
        EngineLoop.Step();
        Assert.Equal("Tubeshake2", tube.LastPlayed);
        Assert.True(fourth.activeSelf && !third.activeSelf);
    }

    [Fact]
    public void TestKeysJumpStepsAndTheBallAndWindowMoveOnAtTheirSteps()
    {
        scriptT ball = null;
        nevergonna window = null;
        Animator steps = null;
        GameObject oldTarget = null, newTarget = null, windowFrame = null, nextTarget = null, passedTarget = null;
        EngineLoop.Build(() =>
        {
            Game(0).gameObject.AddComponent<test_script>();
            steps = new GameObject("Window Animator").AddComponent<Animator>();
            ball = Lab.Thing("Ball").AddComponent<scriptT>();
            ball.GS = game;
            ball.newpos = new Vector3(0f, 0f, 5f);
            ball.gob4 = oldTarget = new GameObject("Target 1");
            ball.gob5 = new GameObject("Target 1 Hitbox");
            ball.gob6 = newTarget = Off("Target 2");
            ball.gob7 = Off("Target 2 Hitbox");
            ball.gob8 = windowFrame = Off("Window");
            ball.steps1 = steps;
            window = windowFrame.AddComponent<nevergonna>();
            window.GS = game;
            window.steps = steps;
            window.gob = newTarget;
            window.gob1 = passedTarget = new GameObject("Target 2 Frame");
            window.gob2 = nextTarget = Off("Target 3");
            window.gob3 = Off("Target 3 Hitbox");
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
        EngineLoop.Click(ball.gameObject);
        Assert.Equal(5, game.GameManag);
        Assert.Equal(new Vector3(0f, 0f, 5f), ball.transform.position);
        Assert.False(windowFrame.activeSelf);
        EngineLoop.Click(ball.gameObject);
        Assert.Equal(6, game.GameManag);
        Assert.True(windowFrame.activeSelf);
        Assert.Equal(new[] { "Open" }, steps.Triggers);
        EngineLoop.Run(1.1f);
        Assert.False(oldTarget.activeSelf);
        Assert.True(newTarget.activeSelf);

        EngineLoop.Call(window, "animEvent", null);
        Assert.Equal(7, game.GameManag);
        EngineLoop.Run(1.1f);
        Assert.False(newTarget.activeSelf || passedTarget.activeSelf);
        Assert.True(nextTarget.activeSelf);
    }

    [Fact]
    public void TheSolutionRisesAfterItsDelayToFullHeight()
    {
        RaisSolution solution = null;
        EngineLoop.Build(() =>
        {
            solution = new GameObject("Solution").AddComponent<RaisSolution>();
            Lab.Set(solution, "TimeToStart", 0.5f);
        });
        EngineLoop.Run(0.4f);
        Assert.Equal(Vector3.zero, solution.transform.localScale);
        EngineLoop.Run(0.5f);
        Assert.InRange(solution.transform.localScale.y, 0.001f, 1f);
        Assert.Equal(79.90419f, solution.transform.localScale.x);
        EngineLoop.Run(3f);
        float full = solution.transform.localScale.y;
        Assert.True(full >= 8.596501f);
        EngineLoop.Run(1f);
        Assert.Equal(full, solution.transform.localScale.y);
    }

    [Fact]
    public void DraggingTurnsTheFocusObjectAndItsUICopy()
    {
        Trun_Focus1 focus = null;
        GameObject model = null, copy = null;
        EngineLoop.Build(() =>
        {
            focus = Lab.Thing("Focus").AddComponent<Trun_Focus1>();
            focus.gameObject.AddComponent<dragRotate>();
            focus.dragGam = model = new GameObject("Model");
            focus.dragGamUI = copy = new GameObject("Model UI");
        });
        EngineLoop.Step();
        Input.SetAxis("Mouse X", -2f);
        EngineLoop.MouseDown(focus.gameObject);
        EngineLoop.Step(3);
        EngineLoop.MouseUp();
        Input.SetAxis("Mouse X", 0f);
        EngineLoop.Step();
        Assert.Equal(30f, model.transform.eulerAngles.y, 3);
        Assert.True(model.transform.eulerAngles == copy.transform.eulerAngles);
    }
}
