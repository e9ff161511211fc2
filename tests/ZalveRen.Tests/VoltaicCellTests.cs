/*
 * Exercises the voltaic-cell experiment on a Scene object whose fields hold every rod, clip,
 * beaker, cotton, dropper and multimeter part, already wired into the experiment scripts.
 * Scene.Build assembles everything inside EngineLoop.Build and steps once; Bring pairs a collision
 * with a timed run, and CompleteTheCell jumps to the last cotton so later tests begin with the
 * multimeter at its final reading. The tests check the clip each tool plays, the step counter, the
 * multimeter camera, image and return button, and the voltage text. They also check that tools
 * used at the wrong step, or the dropper with the cap still on, change nothing.
 */
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VoltaicCellTests : EngineTest
{
    /// <summary>
    /// Holds references to the built objects so that the tests and helpers can act on them and read
    /// them back after the build.
    /// </summary>
    class Scene
    {
        public ExperimentStepManager Steps;
        public GameObject CopperRod, ZincRod, CuSO4, ZnSO4, BlackClip, RedClip, UTube, Positioner;
        public GameObject NaCl, Cap, Dropper, RightCotton, LeftCotton, RightChildCotton, LeftChildCotton;
        public GameObject MultimeterCamera, MultimeterImage;
        public ParticleSystem Spill;
        public CinemachineVirtualCamera PlayerCamera;
        public TMP_Text Reading;
        public Button Return;

        public static Scene Build()
        {
            var lab = new Scene();
            EngineLoop.Build(() =>
            {
                // Built with no starting step: the wrong-step test expects the counter to read 0
                // before anything happens.
                lab.Steps = Lab.StepManager();
                lab.CuSO4 = Lab.Thing("CuSO4 beaker", "CuSo4");
                lab.ZnSO4 = Lab.Thing("ZnSO4 beaker", "ZnSo4");
                lab.Positioner = Lab.Thing("UTube positioner", "UTubePositioner");
                lab.NaCl = Lab.Thing("NaCl bottle", "NaCl");
                lab.CopperRod = Lab.Tool("Copper rod", "CopperRode");
                lab.CopperRod.AddComponent<RodeScript_VoltaicCells>().RodeType = RodeType.Copper;
                lab.ZincRod = Lab.Tool("Zinc rod", "ZincRode");
                lab.ZincRod.AddComponent<RodeScript_VoltaicCells>().RodeType = RodeType.Zinc;
                lab.BlackClip = Lab.Tool("Black clip", "Clip");
                lab.BlackClip.AddComponent<AlligatorClip_VolaticCells>().AlligatorClipType = AlligatorClipType.BlackClip;
                lab.RedClip = Lab.Tool("Red clip", "Clip");
                lab.RedClip.AddComponent<AlligatorClip_VolaticCells>().AlligatorClipType = AlligatorClipType.RedClip;

                var meter = Make<MultiMeterUTubeBehaviour_VoltaicCells>("Multimeter");
                // The same camera is stored on the meter and in the scene, so the tests can check
                // its lerper and field of view after the second cotton.
                lab.PlayerCamera = meter.PlayerCamera = Make<CinemachineVirtualCamera>("Player camera");
                // The lerper starts disabled. The tests expect it enabled when the multimeter view
                // opens and disabled again after Return.
                lab.PlayerCamera.gameObject.AddComponent<CameraLerperScript_VoltaicCells>().enabled = false;
                lab.MultimeterCamera = meter.MultimeterCamera = new GameObject("Multimeter camera");
                lab.MultimeterCamera.SetActive(false);
                lab.MultimeterImage = meter.MultimeterImage = new GameObject("Multimeter image");
                lab.MultimeterImage.AddComponent<Animation>();
                lab.MultimeterImage.SetActive(false);
                lab.Reading = Make<TextMeshProUGUI>("Multimeter text");
                // The tests expect "0.00" to rise to "120.30" after the cell is complete, to fall
                // back to "0.00" while the salt bridge is lifted, and to climb again after it is
                // lowered.
                lab.Reading.text = "0.00";
                meter.RaiseVoltageScript = lab.Reading.gameObject.AddComponent<RaiseVoltageScript_VoltaicCells>();
                meter.RaiseVoltageScript.MultimeterText = lab.Reading;
                meter.RaiseVoltageScript.enabled = false;
                lab.Return = Make<Button>("Return button");
                // Pressing Return in the tests runs ReturnFromMultiMeterSideViewFunc through this
                // listener.
                lab.Return.onClick.AddListener(meter.ReturnFromMultiMeterSideViewFunc);
                meter.ReturnButton = lab.Return.gameObject;
                meter.ReturnButton.SetActive(false);

                lab.UTube = Lab.Tool("U-tube", "UTube");
                // The U-tube holds the voltage script, which is the link the lift and lower test
                // relies on to move the reading.
                lab.UTube.AddComponent<UTubeScript_VolataicCells>().VoltageScript = meter.RaiseVoltageScript;
                // Both child cottons are expected to be inactive at first; each becomes active
                // once its cotton is brought to the tube at the right step.
                lab.RightChildCotton = Lab.Child(lab.UTube, "Right cotton in tube", false);
                lab.LeftChildCotton = Lab.Child(lab.UTube, "Left cotton in tube", false);

                lab.Cap = Lab.Thing("NaCl cap");
                lab.Cap.AddComponent<TakeOff>().newpos = new Vector3(0f, 1f, 0f);
                lab.Dropper = Lab.Tool("Dropper", "Dropper");
                var dropper = lab.Dropper.AddComponent<DropperScript_VoltaicCells>();
                dropper.UTube = lab.UTube;
                dropper.NaCl_CAP = lab.Cap.GetComponent<TakeOff>();
                dropper.NaCl_CAP_Collider = lab.Cap.GetComponent<BoxCollider>();
                dropper.NaCl_PS = Make<ParticleSystem>("NaCl spill");
                lab.Spill = dropper.NaCl_PS;
                dropper.NaCl_Liquid = Lab.Child(lab.Dropper, "NaCl liquid", false);
                // The dropper's liquid object is switched on after being created, so the dropper
                // starts out showing its liquid.
                dropper.NaCl_Liquid.SetActive(true);

                lab.RightCotton = Cotton(lab, CottonPos.Right, meter);
                lab.LeftCotton = Cotton(lab, CottonPos.Left, meter);
            });
            EngineLoop.Step();
            return lab;
        }

        /// <summary>
        /// Gives each cotton the renderer, outline and cursor components it uses, plus references
        /// to the tube, both child cottons and the meter. After the left cotton is placed, its
        /// MeshRenderer is expected to be disabled.
        /// </summary>
        static GameObject Cotton(Scene lab, CottonPos pos, MultiMeterUTubeBehaviour_VoltaicCells meter)
        {
            var go = Lab.Tool(pos + " cotton", "Cotton");
            go.AddComponent<MeshRenderer>();
            go.AddComponent<OutLineManagerS>();
            go.AddComponent<Outline1>().enabled = false;
            go.AddComponent<CursorIcon>();
            var cotton = go.AddComponent<CottonScript_VoltaicCells>();
            cotton.cottonPos = pos;
            cotton.UTube = lab.UTube;
            cotton.RightChildCotton = lab.RightChildCotton;
            cotton.LeftChildCotton = lab.LeftChildCotton;
            cotton.multiMeterUTubeBehaviour_VoltaicCells = meter;
            return go;
        }

        public void Bring(GameObject tool, GameObject to, float seconds)
        {
            EngineLoop.Collide(tool, to);
            EngineLoop.Run(seconds);
        }

        public void CompleteTheCell()
        {
            // Step 10 is the left cotton's turn, since the full run reaches 10 after the right
            // cotton and 11 after the left.
            Steps.CurrentStep = 10;
            UTube.GetComponent<MouseTarget2D>().enabled = false;
            Bring(LeftCotton, UTube, 0f);
            // RunUntil reports whether the condition became true within its limit of 1000, so the
            // helper fails unless the reading settles at exactly "120.30".
            Assert.True(EngineLoop.RunUntil(() => Reading.text == "120.30", 1000));
        }
    }

    static string Clip(GameObject go) { return go.GetComponent<Animation>().LastPlayed; }

    [Fact]
    public void BuildingTheCellPlaysEachToolAndMovesTheStepOn()
    {
        var lab = Scene.Build();
        lab.Bring(lab.CopperRod, lab.CuSO4, 2f);
        Assert.Equal("CopperRodeImmersion Anim", Clip(lab.CopperRod));
        lab.Bring(lab.ZincRod, lab.ZnSO4, 2f);
        Assert.Equal("ZincRodeImmersion Anim", Clip(lab.ZincRod));
        lab.Bring(lab.BlackClip, lab.CopperRod, 2.5f);
        Assert.Equal("BlackClip Anim_VoltaicCells", Clip(lab.BlackClip));
        lab.Bring(lab.RedClip, lab.ZincRod, 2.5f);
        Assert.Equal("RedClip Anim_VoltaicCells", Clip(lab.RedClip));
        lab.Bring(lab.UTube, lab.Positioner, 1.5f);
        Assert.Equal("UTube Fill", Clip(lab.UTube));

        EngineLoop.Click(lab.Cap);
        // Each round fills the dropper from the NaCl bottle and empties it into the tube. Round 0
        // plays "UTube Fill 2" and reaches step 7, and round 1 plays "UTube Fill 3" and reaches 7
        // + 2 × 1 = 9. The spill plays once per round, giving 2.
        for (int round = 0; round < 2; round++)
        {
            lab.Bring(lab.Dropper, lab.NaCl, 3f);
            Assert.Equal("DropperFill Anim", Clip(lab.Dropper));
            lab.Bring(lab.Dropper, lab.UTube, 5f);
            Assert.Equal(round == 0 ? "UTube Fill 2" : "UTube Fill 3", Clip(lab.UTube));
            Assert.Equal(7 + 2 * round, lab.Steps.CurrentStep);
        }
        Assert.Equal(2, lab.Spill.PlayCount);

        lab.Bring(lab.RightCotton, lab.UTube, 1f);
        Assert.Equal("RightCottonFillUTube Anim", Clip(lab.RightCotton));
        Assert.True(lab.RightChildCotton.activeSelf);
        lab.Bring(lab.LeftCotton, lab.UTube, 1f);
        Assert.Equal("LeftCottonFillUTube Anim", Clip(lab.LeftCotton));
        Assert.True(lab.LeftChildCotton.activeSelf);
        Assert.False(lab.LeftCotton.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(11, lab.Steps.CurrentStep);
    }

    [Fact]
    public void AfterTheSecondCottonTheMultimeterOpensAndReads120_30()
    {
        var lab = Scene.Build();
        lab.Steps.CurrentStep = 10;
        // 3.1 s after the left cotton, the camera lerp is running and the field of view is
        // mid-change, between 50 and 59.9. The image appears only after 1 s more, and after 3 s
        // beyond that the step is 12 and the reading is still climbing, between 1 and 120.
        lab.Bring(lab.LeftCotton, lab.UTube, 3.1f);
        Assert.True(lab.PlayerCamera.GetComponent<CameraLerperScript_VoltaicCells>().enabled);
        Assert.InRange(lab.PlayerCamera.m_Lens.FieldOfView, 50f, 59.9f);
        Assert.False(lab.MultimeterImage.activeSelf);
        EngineLoop.Run(1f);
        Assert.True(lab.MultimeterCamera.activeSelf && lab.MultimeterImage.activeSelf && lab.Return.gameObject.activeSelf);
        Assert.Equal("UTubePlacement", Clip(lab.UTube));
        EngineLoop.Run(3f);
        Assert.Equal(12, lab.Steps.CurrentStep);
        Assert.InRange(float.Parse(lab.Reading.text), 1f, 120f);
        Assert.True(EngineLoop.RunUntil(() => lab.Reading.text == "120.30", 1000));
    }

    [Fact]
    public void LiftingTheSaltBridgeDropsTheReadingAndLoweringItRestoresIt()
    {
        var lab = Scene.Build();
        lab.CompleteTheCell();
        // The clicks on the tube lift it ("UTubePlaceUp"), and 1 s later the reading is "0.00". A
        // further click lowers it, the reading is still "0.00" 0.9 s after that, and it then
        // climbs back to "120.30".
        EngineLoop.Click(lab.UTube);
        EngineLoop.Click(lab.UTube);
        Assert.Equal("UTubePlaceUp", Clip(lab.UTube));
        EngineLoop.Run(1f);
        Assert.Equal("0.00", lab.Reading.text);
        EngineLoop.Click(lab.UTube);
        Assert.Equal("UTubePlaceDown", Clip(lab.UTube));
        EngineLoop.Run(0.9f);
        Assert.Equal("0.00", lab.Reading.text);
        Assert.True(EngineLoop.RunUntil(() => lab.Reading.text == "120.30", 1000));
    }

    [Fact]
    public void TheReturnButtonLeavesTheMultimeterView()
    {
        var lab = Scene.Build();
        lab.CompleteTheCell();
        // Return hides itself and stops the lerper at once. The image stays visible while the
        // return clip plays, and 1 s later both the image and the multimeter camera are off.
        lab.Return.Press();
        Assert.False(lab.Return.gameObject.activeSelf);
        Assert.False(lab.PlayerCamera.GetComponent<CameraLerperScript_VoltaicCells>().enabled);
        Assert.Equal("MultiMeterRenderTextureReturn Anim", Clip(lab.MultimeterImage));
        Assert.True(lab.MultimeterImage.activeSelf);
        EngineLoop.Run(1f);
        Assert.False(lab.MultimeterCamera.activeSelf || lab.MultimeterImage.activeSelf);
    }

    [Fact]
    public void ToolsAtTheWrongStepAndTheDropperWithTheCapOnDoNothing()
    {
        var lab = Scene.Build();
        // The copper rod is left out, so at step 0 every later tool, and the left cotton, is out
        // of turn: no clip is recorded and the counter stays at 0.
        lab.Bring(lab.ZincRod, lab.ZnSO4, 2f);
        lab.Bring(lab.BlackClip, lab.CopperRod, 2.5f);
        lab.Bring(lab.RedClip, lab.ZincRod, 2.5f);
        lab.Bring(lab.UTube, lab.Positioner, 1.5f);
        lab.Bring(lab.Dropper, lab.UTube, 5f);
        lab.Bring(lab.LeftCotton, lab.UTube, 1f);
        Assert.Equal(0, lab.Steps.CurrentStep);
        foreach (var tool in new[] { lab.ZincRod, lab.BlackClip, lab.RedClip, lab.UTube, lab.Dropper, lab.LeftCotton })
            Assert.Null(Clip(tool));

        // At step 5 the dropper is rejected because the cap was never clicked off. At step 9 the
        // left cotton is rejected because that step belongs to the right cotton.
        lab.Steps.CurrentStep = 5;
        lab.Bring(lab.Dropper, lab.NaCl, 3f);
        Assert.Equal(5, lab.Steps.CurrentStep);
        Assert.Null(Clip(lab.Dropper));
        lab.Steps.CurrentStep = 9;
        lab.Bring(lab.LeftCotton, lab.UTube, 1f);
        Assert.Equal(9, lab.Steps.CurrentStep);
        Assert.False(lab.LeftChildCotton.activeSelf);
    }
}
