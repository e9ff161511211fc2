/*
 * Tests the magnesium-burning experiment: the crucible's weighing, the magnesium's weighing and
 * its burning with the tongs. Build creates the scene at a given GameManag step. The crucible and
 * the magnesium share one balance display, and each counts its reading up at its own speed. Each
 * test collides a tool with its target, waits for the display to reach an exact reading, types
 * that reading into a field and calls the record method, which moves GameManag on by two.
 */
using TMPro;
using UnityEngine;
using Xunit;
using static Bench;
using static UnityEngine.EngineLoop;

public class IonicCompoundTests : EngineTest
{
    /// <summary>
    /// These fields are refilled by Build in each test, and every test calls Build first.
    /// </summary>
    GameSteps steps;
    GameObject balance;
    TMP_Text display;
    Crusable_PreparationOfAnIonicCompound crucible;
    Magnesium_PreparationOfAnIonicCompound magnesium;
    Holder_PreparationOfAnIonicCompound tongs;
    StartFire burner;

    /// <summary>The burning-magnesium scene, its objects set as the scene sets them.</summary>
    void Build(int step)
    {
        EngineLoop.Build(() =>
        {
            Lab.MainCamera(new Vector3(0f, 0f, -10f));
            steps = Make<GameSteps>();
            steps.GameManag = step;
            balance = Thing("Balance", "Balance");
            display = Make<TextMeshProUGUI>("BalanceDisplay");
            crucible = Tool<Crusable_PreparationOfAnIonicCompound>("Crusable", "Crusable");
            crucible.WeightText = display;
            // The crucible counts at 500 and the magnesium at 5, so a magnesium reading needs far
            // more frames to settle.
            crucible.TextCounterSpeed = 500f;
            magnesium = Tool<Magnesium_PreparationOfAnIonicCompound>("Magnesium");
            magnesium.WeightText = display;
            magnesium.TextCounterSpeed = 5f;
            // The magnesium's weight is worked out from the crucible's recorded weight, so it
            // needs the crucible.
            magnesium.Crusable = crucible.gameObject;
            burner = Thing("Burner", "Fire").AddComponent<StartFire>();
            tongs = Tool<Holder_PreparationOfAnIonicCompound>("Holder");
            tongs.gameObject.AddComponent<OutLineManagerS>();
            Make<Outline1>().transform.SetParent(tongs.transform);
            tongs.Magnesium = magnesium.gameObject;
            // The tongs' material starts grey with red at 0.6; burning raises red into 0.7–0.8.
            tongs.HolderMagnesiumMaterial = new Material((Shader)null) { color = new Color(0.6f, 0.6f, 0.65f) };
            FillFields();
        });
        Step();
    }

    [Fact]
    public void CrucibleOnTheBalanceCountsUpAndItsWeightIsRecorded()
    {
        Build(0);
        Collide(crucible.gameObject, balance);
        Step(6);
        // After 6 frames the count is partway up, between 1 and 170, and it settles at 170.700.
        Assert.InRange(float.Parse(display.text), 1f, 170f);
        Assert.True(RunUntil(() => display.text == "170.700", 25));
        // "170.7000" is rejected with an error, while "170.70" is accepted. On success the step
        // goes from 0 to 2, the error is hidden and the field is locked.
        crucible.EmptyCrusableWeightInputField.text = "170.7000";
        crucible.RecordEmptyCrusableWeight();
        Assert.True(crucible.ErrorMessage.activeSelf);
        crucible.EmptyCrusableWeightInputField.text = "170.70";
        crucible.RecordEmptyCrusableWeight();
        Assert.Equal(2, steps.GameManag);
        Assert.False(crucible.ErrorMessage.activeSelf || crucible.EmptyCrusableWeightInputField.interactable);
    }

    [Fact]
    public void MagnesiumIntoTheCrucibleCountsUpAndItsOwnWeightIsWorkedOut()
    {
        Build(2);
        Collide(magnesium.gameObject, crucible.gameObject);
        Assert.True(RunUntil(() => display.text == "171.700", 200));
        magnesium.CrusableWeightWithMagnesuimInputField.text = "171.7";
        magnesium.RecordCrusableWithMagnesiumWeight();
        Assert.Equal(4, steps.GameManag);
        // The magnesium's own weight is 171.7 − 170.7 = 1.000, and recording it takes the step
        // from 2 to 4.
        Assert.Equal("1.000", magnesium.MagnesuimWeightInputField.text);
    }

    [Fact]
    public void TongsBurnTheMagnesiumInTheLitBurnerAndTheWeightAfterBurningIsRecorded()
    {
        Build(4);
        Collide(tongs.gameObject, crucible.gameObject);
        Run(2.1f);
        // The tongs take the magnesium, so it is hidden after 2.1 s.
        Assert.False(magnesium.gameObject.activeSelf);
        Click(burner.gameObject);
        Collide(tongs.gameObject, burner.gameObject);
        Run(2.1f);
        Assert.True(tongs.CandelFalme.activeSelf && tongs.Light.activeSelf && tongs.FireVitrualCamera.activeSelf);
        // The flame, light and fire camera are on for about 5 s. Afterwards the flame and camera
        // are off and the magnesium has turned lighter.
        Run(5f);
        Assert.False(tongs.CandelFalme.activeSelf || tongs.FireVitrualCamera.activeSelf);
        Assert.InRange(tongs.HolderMagnesiumMaterial.color.r, 0.7f, 0.8f);

        Collide(tongs.gameObject, crucible.gameObject);
        // Returning to the crucible gives the magnesium the burnt colour, and the reading drops to
        // 171.300. Recording that reading takes the step to 8.
        Assert.Equal(tongs.HolderMagnesiumMaterial.color, tongs.MagnesiumMaterial.color);
        Assert.True(RunUntil(() => display.text == "171.300", 200));
        Assert.True(magnesium.gameObject.activeSelf);
        magnesium.CrusableWeightWithMagnesuimAfterFiringInputField.text = "171.300";
        magnesium.RecordCrusableWithMagnesuimWeightValueAfterFiring();
        Assert.Equal(8, steps.GameManag);
        // Both drag components are switched off here to show that, 2.1 s after recording, the code
        // enables them again.
        crucible.GetComponent<MouseTarget2D>().enabled = magnesium.GetComponent<MouseTarget2D>().enabled = false;
        Run(2.1f);
        Assert.True(crucible.GetComponent<MouseTarget2D>().enabled && magnesium.GetComponent<MouseTarget2D>().enabled);
    }

    [Fact]
    public void AWrongReadingAWrongStepOrAnUnlitBurnerChangesNothing()
    {
        Build(0);
        Collide(crucible.gameObject, balance);
        RunUntil(() => display.text == "170.700", 200);
        crucible.EmptyCrusableWeightInputField.text = "171.7";
        crucible.RecordEmptyCrusableWeight();
        magnesium.CrusableWeightWithMagnesuimInputField.text = "170.7";
        magnesium.RecordCrusableWithMagnesiumWeight();
        Collide(crucible.gameObject, balance);
        // The wrong empty reading and the out-of-step magnesium record change nothing. A second
        // placement also leaves the step at 1.
        Assert.Equal(1, steps.GameManag);

        steps.GameManag = 5;
        // At step 5 with the burner unlit, touching it with the tongs lights no flame and keeps
        // the step.
        Collide(tongs.gameObject, burner.gameObject);
        Run(7.1f);
        Assert.False(tongs.CandelFalme.activeSelf);
        Assert.Equal(5, steps.GameManag);
    }
}
