using TMPro;
using UnityEngine;
using Xunit;

public class IonicCompoundTests : EngineTest
{
    /// <summary>The burning-magnesium scene's objects, set as the scene sets them.</summary>
    class Lab
    {
        public GameSteps Steps;
        public GameObject Balance;
        public TMP_Text Display;
        public GameObject Error;
        public Crusable_PreparationOfAnIonicCompound Crucible;
        public Magnesium_PreparationOfAnIonicCompound Magnesium;
        public Holder_PreparationOfAnIonicCompound Tongs;
        public StartFire Burner;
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

    static Lab Build(int step)
    {
        var lab = new Lab();
        EngineLoop.Build(() =>
        {
            Thing("Main Camera", "MainCamera").AddComponent<Camera>();
            lab.Steps = Make<GameSteps>("GameSteps");
            lab.Steps.GameManag = step;
            lab.Balance = Thing("Balance", "Balance");
            lab.Display = Make<TextMeshProUGUI>("BalanceDisplay");
            lab.Error = Thing("ErrorMessage", active: false);

            lab.Crucible = Tool<Crusable_PreparationOfAnIonicCompound>("Crusable", "Crusable");
            lab.Crucible.GameSteps = lab.Steps;
            lab.Crucible.BalancePosRef = new GameObject("BalancePosRef").transform;
            lab.Crucible.BalancePosRef.position = new Vector3(0.5f, 1f, 0f);
            lab.Crucible.WeightText = lab.Display;
            lab.Crucible.TextCounterSpeed = 500f;
            lab.Crucible.EmptyCrusableWeightInputField = Make<TMP_InputField>("EmptyCrusableWeight");
            lab.Crucible.ErrorMessage = lab.Error;

            lab.Magnesium = Tool<Magnesium_PreparationOfAnIonicCompound>("Magnesium");
            lab.Magnesium.GameSteps = lab.Steps;
            lab.Magnesium.CrusableScript = lab.Crucible;
            lab.Magnesium.CursablePosRef = lab.Crucible.transform;
            lab.Magnesium.MagnesuimCursablePosRef = new GameObject("MagnesiumPosRef").transform;
            lab.Magnesium.WeightText = lab.Display;
            lab.Magnesium.TextCounterSpeed = 5f;
            lab.Magnesium.CrusableWeightWithMagnesuimInputField = Make<TMP_InputField>("WithMagnesiumWeight");
            lab.Magnesium.CrusableWeightWithMagnesuimAfterFiringInputField = Make<TMP_InputField>("AfterFiringWeight");
            lab.Magnesium.MagnesuimWeightInputField = Make<TMP_InputField>("MagnesiumWeight");
            lab.Magnesium.ErrorMessage = lab.Error;
            lab.Magnesium.Crusable = lab.Crucible.gameObject;

            var fire = Thing("FirePS", active: false);
            lab.Burner = Thing("Burner", "Fire").AddComponent<StartFire>();
            lab.Burner.FirePS = fire;

            lab.Tongs = Tool<Holder_PreparationOfAnIonicCompound>("Holder");
            lab.Tongs.gameObject.AddComponent<OutLineManagerS>();
            new GameObject("HolderOutline").AddComponent<Outline1>().transform.SetParent(lab.Tongs.transform);
            lab.Tongs.GameSteps = lab.Steps;
            lab.Tongs.FireVitrualCamera = Thing("FireCamera", active: false);
            lab.Tongs.StartFireScript = lab.Burner;
            lab.Tongs.MagnesiumScript = lab.Magnesium;
            lab.Tongs.Magnesium = lab.Magnesium.gameObject;
            lab.Tongs.MagnesiumMaterial = new Material((Shader)null) { color = new Color(0.6f, 0.6f, 0.65f) };
            lab.Tongs.HolderMagnesiumMaterial = new Material((Shader)null) { color = new Color(0.6f, 0.6f, 0.65f) };
            lab.Tongs.HolderFireRef = new GameObject("HolderFireRef").transform;
            lab.Tongs.CandelFalme = Thing("CandleFlame", active: false);
            lab.Tongs.Light = Thing("Light", active: false);
        });
        EngineLoop.Step();
        return lab;
    }

    static bool Enabled<T>(Component c) where T : Behaviour { return c.GetComponent<T>().enabled; }

    [Fact]
    public void CrucibleOnTheBalanceCountsUpAndItsWeightIsRecorded()
    {
        var lab = Build(0);
        EngineLoop.Collide(lab.Crucible.gameObject, lab.Balance);
        Assert.Equal(lab.Crucible.BalancePosRef.position, lab.Crucible.transform.position);
        EngineLoop.Step(6);
        Assert.InRange(float.Parse(lab.Display.text), 1f, 170f);
        Assert.True(EngineLoop.RunUntil(() => lab.Display.text == "170.700", 200));

        lab.Crucible.EmptyCrusableWeightInputField.text = "170.70";
        lab.Crucible.RecordEmptyCrusableWeight();
        Assert.Equal(2, lab.Steps.GameManag);
        Assert.False(lab.Error.activeSelf);
        Assert.False(lab.Crucible.EmptyCrusableWeightInputField.interactable);
    }

    [Fact]
    public void MagnesiumIntoTheCrucibleCountsUpAndItsOwnWeightIsWorkedOut()
    {
        var lab = Build(2);
        EngineLoop.Collide(lab.Magnesium.gameObject, lab.Crucible.gameObject);
        Assert.Equal(3, lab.Steps.GameManag);
        Assert.False(Enabled<MouseTarget2D>(lab.Magnesium));
        Assert.True(EngineLoop.RunUntil(() => lab.Display.text == "171.700", 200));

        lab.Magnesium.CrusableWeightWithMagnesuimInputField.text = "171.7";
        lab.Magnesium.RecordCrusableWithMagnesiumWeight();
        Assert.Equal(4, lab.Steps.GameManag);
        Assert.Equal("1.000", lab.Magnesium.MagnesuimWeightInputField.text);
    }

    [Fact]
    public void TongsBurnTheMagnesiumInTheLitBurnerAndTheWeightAfterBurningIsRecorded()
    {
        var lab = Build(4);
        EngineLoop.Collide(lab.Tongs.gameObject, lab.Crucible.gameObject);
        Assert.Equal("HolderPickUp Anim", lab.Tongs.GetComponent<Animation>().LastPlayed);
        EngineLoop.Run(2.1f);
        Assert.False(lab.Magnesium.gameObject.activeSelf);
        Assert.Equal(5, lab.Steps.GameManag);

        EngineLoop.Click(lab.Burner.gameObject);
        Assert.True(lab.Burner.FirePS.activeSelf);
        EngineLoop.Collide(lab.Tongs.gameObject, lab.Burner.gameObject);
        Assert.True(lab.Tongs.FireVitrualCamera.activeSelf);
        EngineLoop.Run(2.1f);
        Assert.True(lab.Tongs.CandelFalme.activeSelf && lab.Tongs.Light.activeSelf);
        EngineLoop.Run(5f);
        Assert.False(lab.Tongs.CandelFalme.activeSelf || lab.Tongs.Light.activeSelf || lab.Tongs.FireVitrualCamera.activeSelf);
        Assert.Equal(6, lab.Steps.GameManag);
        Assert.InRange(lab.Tongs.HolderMagnesiumMaterial.color.r, 0.7f, 0.8f);

        EngineLoop.Collide(lab.Tongs.gameObject, lab.Crucible.gameObject);
        Assert.Equal("HolderPutDown Anim", lab.Tongs.GetComponent<Animation>().LastPlayed);
        Assert.Equal(lab.Tongs.HolderMagnesiumMaterial.color, lab.Tongs.MagnesiumMaterial.color);
        Assert.True(EngineLoop.RunUntil(() => lab.Display.text == "171.300", 200));
        Assert.True(lab.Magnesium.gameObject.activeSelf);

        lab.Magnesium.CrusableWeightWithMagnesuimAfterFiringInputField.text = "171.300";
        lab.Magnesium.RecordCrusableWithMagnesuimWeightValueAfterFiring();
        Assert.Equal(8, lab.Steps.GameManag);
        lab.Crucible.GetComponent<MouseTarget2D>().enabled = false;
        lab.Magnesium.GetComponent<MouseTarget2D>().enabled = false;
        EngineLoop.Run(2.1f);
        Assert.True(Enabled<MouseTarget2D>(lab.Crucible) && Enabled<MouseTarget2D>(lab.Magnesium));
    }

    [Fact]
    public void WrongReadingsShowTheErrorAndAnUnlitBurnerOrAWrongStepChangesNothing()
    {
        var lab = Build(0);
        EngineLoop.Collide(lab.Crucible.gameObject, lab.Balance);
        EngineLoop.RunUntil(() => lab.Display.text == "170.700", 200);
        foreach (var wrong in new[] { "170", "170.7000", "171.7", "" })
        {
            lab.Crucible.EmptyCrusableWeightInputField.text = wrong;
            lab.Crucible.RecordEmptyCrusableWeight();
            Assert.True(lab.Error.activeSelf);
            Assert.Equal(1, lab.Steps.GameManag);
        }
        lab.Magnesium.CrusableWeightWithMagnesuimInputField.text = "170.7";
        lab.Magnesium.RecordCrusableWithMagnesiumWeight();
        EngineLoop.Collide(lab.Crucible.gameObject, lab.Balance);
        Assert.Equal(1, lab.Steps.GameManag);

        lab.Steps.GameManag = 5;
        EngineLoop.Collide(lab.Tongs.gameObject, lab.Burner.gameObject);
        EngineLoop.Run(7.1f);
        Assert.False(lab.Tongs.CandelFalme.activeSelf);
        Assert.Equal(5, lab.Steps.GameManag);
    }
}
