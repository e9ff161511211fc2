/*
 * Assembles a precipitation-reaction bench in code and checks the dropper's step sequence. The
 * nested Scene.Build wires a Dropper_PrecipitationReaction to four capped reagent bottles, four
 * tubes, a trash can, an observation camera and its return button. Each action is simulated by
 * colliding the dropper with a target and running game time, and the tests then read the last
 * animation clip played, active flags, the dropper's lathe material and
 * ExperimentStepManager.CurrentStep. A separate test checks MaterialLerper_PrecipitationReactions
 * on its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrecipitationTests : EngineTest
{
    class Scene
    {
        public ExperimentStepManager Steps;
        public Dropper_PrecipitationReaction Dropper;
        public GameObject FeCl3, AgNO3, Na2CO3, NaCl, Tube1, Tube2, Tube3, Tube4, Trash, ObservationCamera;
        public Material LatheStart;
        public Button Return;

        public static Scene Build()
        {
            var lab = new Scene();
            EngineLoop.Build(() =>
            {
                lab.Steps = Lab.StepManager();
                var go = Lab.Thing("Dropper", "Dropper");
                go.AddComponent<Animation>();
                go.AddComponent<MouseTarget2D>();
                var d = lab.Dropper = go.AddComponent<Dropper_PrecipitationReaction>();
                d.Lathe = new GameObject("Dropper lathe");
                // Keeps the lathe's starting material so the tests can check with Assert.Same that
                // the trash restores it.
                lab.LatheStart = d.Lathe.AddComponent<MeshRenderer>().material;
                d.FeCl3Material = new Material((Shader)null) { name = "FeCl3" };
                d.AgNo3Material = new Material((Shader)null) { name = "AgNo3" };
                lab.FeCl3 = Bottle("FeCl3", out d.LiquidFeCl3, out d.FeCl3_CAP, out d.FeCl3_PS);
                lab.AgNO3 = Bottle("AgNo3", out d.LiquidAgNo3, out d.AgNo3_CAP, out d.AgNo3_PS);
                lab.Na2CO3 = Bottle("Na2Co3", out d.LiquidNa2Co3, out d.Na2Co3_CAP, out d.Na2Co3_PS);
                lab.NaCl = Bottle("NaCl", out d.LiquidNaCl, out d.NaCl_CAP, out d.NaCl_PS);
                lab.Tube1 = Tube("TestTube1", out d.TestTube1_FeCl3);
                lab.Tube2 = Tube("TestTube2", out d.TestTube2_AgNo3);
                lab.Tube3 = Tube("TestTube3", out d.TestTube3_FeCl3);
                lab.Tube4 = Tube("TestTube4", out d.TestTube4_AgNo3);
                lab.Trash = d.Trash = Lab.Thing("Trash", "trash");
                lab.Trash.AddComponent<Animation>();
                lab.ObservationCamera = d.ObservationCamera = new GameObject("Observation camera");
                lab.ObservationCamera.SetActive(false);
                lab.Return = Make<Button>("Return button");
                lab.Return.onClick.AddListener(d.ReturnButton);
                d.ReturnObservationCameraButton = lab.Return.gameObject;
                lab.Return.gameObject.SetActive(false);
            });
            EngineLoop.Step();
            return lab;
        }

        /// <summary>
        /// The liquid that is returned is the dropper's inactive fill for this reagent, not
        /// anything inside the bottle. The cap must be clicked open (see OpenCaps) before the
        /// bottle will fill the dropper.
        /// </summary>
        static GameObject Bottle(string reagent, out GameObject liquid, out TakeOff cap, out ParticleSystem drops)
        {
            var bottle = Lab.Thing(reagent + " bottle", reagent);
            cap = Lab.Thing(reagent + " cap").AddComponent<TakeOff>();
            cap.newpos = Vector3.up;
            liquid = new GameObject(reagent + " in dropper");
            liquid.AddComponent<Animation>();
            liquid.SetActive(false);
            drops = Make<ParticleSystem>(reagent + " drops");
            return bottle;
        }

        /// <summary>
        /// The liquid is the tube's first child, and Liquid relies on that index.
        /// </summary>
        static GameObject Tube(string tag, out GameObject liquid)
        {
            var tube = Lab.Thing(tag, tag);
            liquid = new GameObject(tag + " liquid");
            liquid.AddComponent<Animation>();
            liquid.transform.SetParent(tube.transform);
            liquid.SetActive(false);
            return tube;
        }

        public void OpenCaps()
        {
            foreach (var cap in new[] { Dropper.FeCl3_CAP, Dropper.AgNo3_CAP, Dropper.Na2Co3_CAP, Dropper.NaCl_CAP })
                EngineLoop.Click(cap.gameObject);
        }

        /// <summary>
        /// A collision starts the dropper's reaction, and the time that follows lets its animations
        /// and delays play out before the next check.
        /// </summary>
        public void Bring(GameObject to, float seconds)
        {
            EngineLoop.Collide(Dropper.gameObject, to);
            EngineLoop.Run(seconds);
        }

        public GameObject Liquid(GameObject tube) { return tube.transform.GetChild(0).gameObject; }
        public Material Lathe { get { return Dropper.Lathe.GetComponent<MeshRenderer>().material; } }
    }

    static string Clip(GameObject go) { return go.GetComponent<Animation>().LastPlayed; }

    /// <summary>
    /// The observation camera must turn on as soon as the dropper reaches the tube. The return
    /// button appears one second later, when the tube's effect clip has played, and both close on
    /// their own within the next 10 seconds.
    /// </summary>
    static void SecondReagent(Scene lab, GameObject reagent, GameObject tube, string effect)
    {
        lab.Bring(reagent, 3f);
        lab.Bring(tube, 3f);
        Assert.True(lab.ObservationCamera.activeSelf);
        Assert.False(lab.Return.gameObject.activeSelf);
        EngineLoop.Run(1f);
        Assert.True(lab.Return.gameObject.activeSelf);
        Assert.Equal(effect, Clip(lab.Liquid(tube)));
        EngineLoop.Run(10f);
        Assert.False(lab.ObservationCamera.activeSelf || lab.Return.gameObject.activeSelf);
    }

    [Fact]
    public void TheDropperFillsTheFourTubesAndShowsEachPrecipitate()
    {
        var lab = Scene.Build();
        lab.OpenCaps();
        // After filling from FeCl3 the dropper shows its FeCl3 fill and clip. Emptying into a tube
        // moves the liquid over and tints the lathe with FeCl3Material until the trash resets it.
        lab.Bring(lab.FeCl3, 3f);
        Assert.Equal("Dropper_FeCl3", Clip(lab.Dropper.gameObject));
        Assert.True(lab.Dropper.LiquidFeCl3.activeSelf);
        lab.Bring(lab.Tube1, 3f);
        Assert.True(lab.Liquid(lab.Tube1).activeSelf);
        Assert.False(lab.Dropper.LiquidFeCl3.activeSelf);
        Assert.Same(lab.Dropper.FeCl3Material, lab.Lathe);
        lab.Bring(lab.FeCl3, 3f);
        lab.Bring(lab.Tube3, 3f);
        Assert.True(lab.Liquid(lab.Tube3).activeSelf);
        lab.Bring(lab.Trash, 2.5f);
        Assert.Equal("TrashClose Anim", Clip(lab.Trash));
        Assert.Same(lab.LatheStart, lab.Lathe);

        lab.Bring(lab.AgNO3, 3f);
        lab.Bring(lab.Tube2, 3f);
        lab.Bring(lab.AgNO3, 3f);
        lab.Bring(lab.Tube4, 3f);
        Assert.True(lab.Liquid(lab.Tube2).activeSelf && lab.Liquid(lab.Tube4).activeSelf);
        Assert.Same(lab.Dropper.AgNo3Material, lab.Lathe);
        lab.Bring(lab.Trash, 2.5f);

        // The order runs FeCl3 into tubes 1 and 3, then AgNO3 into 2 and 4, then Na2CO3 into 1 and
        // 2, then NaCl into 3 and 4, with the trash between reagents. It ends at step 19.
        SecondReagent(lab, lab.Na2CO3, lab.Tube1, "FeCl3WithNa2Co3Effect");
        SecondReagent(lab, lab.Na2CO3, lab.Tube2, "AgNo3WithNa2Co3Effect");
        lab.Bring(lab.Trash, 2.5f);
        SecondReagent(lab, lab.NaCl, lab.Tube3, "TestTube1LiquidAnim 2");
        SecondReagent(lab, lab.NaCl, lab.Tube4, "AgNo3WithNaClEffect");
        Assert.Equal(19, lab.Steps.CurrentStep);
    }

    [Fact]
    public void TheReturnButtonClosesTheObservationViewEarly()
    {
        var lab = Scene.Build();
        lab.OpenCaps();
        // Step 10 starts at the Na2CO3 stage, and 3 + 4 seconds leave the return button visible.
        // Pressing it must close the view at once, without stepping a frame.
        lab.Steps.CurrentStep = 10;
        lab.Bring(lab.Na2CO3, 3f);
        lab.Bring(lab.Tube1, 4f);
        lab.Return.Press();
        Assert.False(lab.ObservationCamera.activeSelf || lab.Return.gameObject.activeSelf);
    }

    [Fact]
    public void AReagentAtTheWrongStepOrWithTheCapOnDoesNothing()
    {
        var lab = Scene.Build();
        // With the caps still on, FeCl3 does nothing. Once they are open, each other target is
        // still out of order at step 0, so the step, the dropper's clip and tube 1 all stay
        // unchanged.
        lab.Bring(lab.FeCl3, 3f);
        Assert.Equal(0, lab.Steps.CurrentStep);
        lab.OpenCaps();
        foreach (var other in new[] { lab.AgNO3, lab.Na2CO3, lab.NaCl, lab.Tube1, lab.Tube2, lab.Trash })
            lab.Bring(other, 3f);
        Assert.Equal(0, lab.Steps.CurrentStep);
        Assert.Null(Clip(lab.Dropper.gameObject));
        Assert.False(lab.Liquid(lab.Tube1).activeSelf);
    }

    [Fact]
    public void TheMaterialLerperBlendsOnlyWhileEnabled()
    {
        MaterialLerper_PrecipitationReactions lerper = null;
        EngineLoop.Build(() =>
        {
            lerper = Make<MaterialLerper_PrecipitationReactions>("Precipitate");
            var start = lerper.gameObject.AddComponent<MeshRenderer>().material;
            start.color = Color.red;
            lerper.materialB = new Material((Shader)null) { color = Color.blue };
            lerper.materialB.SetFloat("_Smoothness", 1f);
            lerper.enabled = false;
        });
        var renderer = lerper.GetComponent<MeshRenderer>();
        // Blending advances only on enabled frames. One enabled second brings colour and
        // smoothness to halfway, a disabled second holds the red channel at 0.5, and 1.5 more
        // enabled seconds reach full blue, so the whole blend takes two enabled seconds.
        EngineLoop.Run(1f);
        Assert.Equal(Color.red, renderer.material.color);
        lerper.enabled = true;
        EngineLoop.Run(1f);
        Assert.Equal(0.5f, renderer.material.color.b, 2);
        Assert.Equal(0.5f, renderer.material.GetFloat("_Smoothness"), 2);
        var blend = renderer.material;
        lerper.enabled = false;
        EngineLoop.Run(1f);
        Assert.Equal(0.5f, renderer.material.color.r, 2);
        lerper.enabled = true;
        EngineLoop.Run(1.5f);
        Assert.Equal(Color.blue, renderer.material.color);
        // Assert.True with == rather than Assert.Null because a destroyed Unity object compares
        // equal to null only through Unity's overloaded operator. The halfway material is expected
        // to have been destroyed once it was replaced.
        Assert.True(blend == null);
    }
}
