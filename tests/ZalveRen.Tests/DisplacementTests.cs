/*
 * Covers two displacement-reaction setups and a pipette drag. BuildLab wires a
 * DisplacmentReactionExpManager with a metal, hidden solution layers and particle systems for each
 * dish, plus four pipettes. A pipette that collides with a tagged dish fills it, and reactions
 * start five seconds after all four dishes hold a solution. BuildPetriLab wires a Controller with
 * four numbered PetriDish and Pipette pairs, where only dish 3 has a reaction row. Drop replaces a
 * pipette's drag and animation wait. The last test drives OnClickDisplacementExp with the mouse.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using State = DisplacmentReactionExpManager.SolutionState;

public class DisplacementTests : EngineTest
{
    /// <summary>
    /// These colours are compared by equality, so the colours the manager writes after a reaction
    /// or a reset must match them exactly.
    /// </summary>
    static readonly Color CuBlue = new Color(0.1f, 0.3f, 0.9f), FeGreen = new Color(0.4f, 0.8f, 0.3f), Clear = new Color(0.9f, 0.9f, 0.9f);
    static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f), Brown = new Color(0.6f, 0.3f, 0.1f), Black = new Color(0.1f, 0.1f, 0.1f);

    /// <summary>
    /// Makes an object whose material has the given colour. It is hidden when active is false:
    /// solutions start hidden and metals start shown.
    /// </summary>
    static GameObject Shown(string name, Color color, bool active = true)
    {
        var go = new GameObject(name);
        go.AddComponent<MeshRenderer>().material.color = color;
        go.SetActive(active);
        return go;
    }
    static Color ColorOf(GameObject go) { return go.GetComponent<MeshRenderer>().material.color; }

    class Scene
    {
        public DisplacmentReactionExpManager Manager;
        public GameObject IronDish, MgDish, CuDish, ZnDish;
        public GameObject MgS, ZnS, CuS, FeS;
    }

    /// <summary>
    /// Returns the manager together with the dishes and pipettes the tests collide.
    /// </summary>
    static Scene BuildLab()
    {
        var lab = new Scene();
        EngineLoop.Build(() =>
        {
            var m = lab.Manager = Make<DisplacmentReactionExpManager>("ExpManager");
            // Each metal gets a hidden layer for every sulphate, named like Iorn_CopperSulphate
            // and coloured by the sulphate, not the metal. The assertions read these objects back
            // through the manager's members of the same names.
            var colors = new Dictionary<string, Color> { { "Magnesium", Clear }, { "Copper", CuBlue }, { "Iorn", FeGreen }, { "Zinc", Clear } };
            foreach (var metal in new[] { "Iorn", "Magnesium", "Copper", "Zinc" })
            {
                foreach (var sol in colors)
                    Lab.Set(m, metal + "_" + sol.Key + "Sulphate", Shown(metal + "_" + sol.Key + "Sulphate", sol.Value, false));
                Lab.Set(m, metal, Shown(metal, Grey));
            }
            // Only Magnesium, Iorn and Zinc get smoke and bubbles, and only Iorn and Zinc get
            // rust; Copper gets no particle systems.
            foreach (var ps in new[] { "Magnesium_Smoke", "Magnesium_Bubbles", "Iorn_Smoke", "Iorn_Bubbles", "Iorn_Rust", "Zinc_Smoke", "Zinc_Bubbles", "Zinc_Rust" })
                Lab.Set(m, ps, Make<ParticleSystem>(ps));
            m.ReactionVirtualCam = new GameObject("ReactionCam", typeof(Cinemachine.CinemachineVirtualCamera));
            m.ReactionVirtualCam.SetActive(false);
            // End colours for reacting pairs. The second test expects Brown on the iron, Black on
            // magnesium and zinc, and Clear on the iron sulphate in the magnesium dish.
            m.IornWithCopperSulphateEndColor = Brown;
            m.IornSulphateWithMagnesiumEndColor = Clear;
            m.MagnesiumWithIornSulphateEndColor = Black;
            m.ZincWithIornSulphateEndColor = Black;
            m.CopperSulphateWithMagnesiumEndColor = Clear;
            // Dishes are matched by tag, and each dish's name and tag are the same string.
            GameObject Dish(string tag) { return new GameObject(tag, typeof(BoxCollider)) { tag = tag }; }
            lab.IronDish = Dish("IornPlate"); lab.MgDish = Dish("MagnesiumPlate"); lab.CuDish = Dish("CopperPlate"); lab.ZnDish = Dish("ZnPlate");
            // Each pipette carries its drag component, an Animation that records clips, and four
            // hidden particle objects, one per dish metal.
            GameObject Pipette<T>(string name) where T : MonoBehaviour
            {
                var go = new GameObject(name, typeof(BoxCollider), typeof(Rigidbody), typeof(Animation), typeof(Outline), typeof(OnClickDisplacementExp));
                var p = go.AddComponent<T>();
                Lab.Set(p, "ExpMang", m);
                foreach (var ps in new[] { "Iorn_PS", "Magnesium_PS", "Copper_PS", "Zinc_PS" })
                {
                    var drops = new GameObject(name + ps, typeof(ParticleSystem));
                    drops.SetActive(false);
                    Lab.Set(p, ps, drops);
                }
                return go;
            }
            lab.MgS = Pipette<MgSPipetteScript>("MgS"); lab.ZnS = Pipette<ZnSPipetteScript>("ZnS");
            lab.CuS = Pipette<CopperSPipetteScript>("CuS"); lab.FeS = Pipette<IornSPipetteScript>("FeS");
        });
        EngineLoop.Step();
        return lab;
    }

    [Fact]
    public void APipetteFillsAnEmptyDishAndAFilledDishRefusesAnother()
    {
        var lab = BuildLab();
        var anim = lab.MgS.GetComponent<Animation>();
        // Dropping MgS on the iron dish plays Mgs_iron and disables the pipette's drag component
        // while it works.
        EngineLoop.Collide(lab.MgS, lab.IronDish);
        Assert.Equal("Mgs_iron", anim.LastPlayed);
        Assert.False(lab.MgS.GetComponent<OnClickDisplacementExp>().enabled);
        EngineLoop.Run(1.1f);
        // After 1.1 s the iron dish shows the magnesium sulphate layer and the pipette's matching
        // drip object is active.
        Assert.True(lab.Manager.Iorn_MagnesiumSulphate.activeSelf);
        Assert.True(lab.MgS.GetComponent<MgSPipetteScript>().Iorn_PS.activeSelf);

        // The iron dish already holds magnesium sulphate, so CuS is refused: no clip plays, no
        // layer appears, and the dish state is unchanged.
        EngineLoop.Collide(lab.CuS, lab.IronDish);
        EngineLoop.Run(4f);
        Assert.False(lab.Manager.Iorn_CopperSulphate.activeSelf);
        Assert.Empty(lab.CuS.GetComponent<Animation>().Played);
        Assert.Equal(State.MagnesiumSulphate, lab.Manager.IornPlate_LiquidState);
        // By 5.1 s in total, MgS has played its return clip, dragging is back on and the raycast
        // flag is cleared. Being static, that flag is shared by every MgSPipetteScript.
        Assert.Equal("Mgs_ReturnLiquid", anim.LastPlayed);
        Assert.True(lab.MgS.GetComponent<OnClickDisplacementExp>().enabled);
        Assert.False(MgSPipetteScript.Mgs_StopMouseTargetRayCast);
    }

    [Fact]
    public void FiveSecondsAfterAllFourAreFilledEachDishReactsAndResetRestoresAll()
    {
        var lab = BuildLab();
        var m = lab.Manager;
        // Three dishes are filled: iron with copper sulphate, magnesium and zinc with iron
        // sulphate. Ten seconds pass without a reaction because the copper dish is still empty.
        EngineLoop.Collide(lab.CuS, lab.IronDish);
        EngineLoop.Collide(lab.FeS, lab.MgDish);
        EngineLoop.Collide(lab.FeS, lab.ZnDish);
        EngineLoop.Run(10f);
        Assert.False(m.ReactionVirtualCam.activeSelf);
        EngineLoop.Collide(lab.CuS, lab.CuDish);
        // The fourth fill starts a five-second countdown: the reaction camera is still off at 4.9
        // s and on at 5.1 s.
        EngineLoop.Run(4.9f);
        Assert.False(m.ReactionVirtualCam.activeSelf);
        EngineLoop.Run(0.2f);
        Assert.True(m.ReactionVirtualCam.activeSelf);
        // The effects depend on the pair. Magnesium in iron sulphate smokes and bubbles, zinc in
        // iron sulphate only bubbles, and iron in copper sulphate does neither.
        Assert.True(m.Magnesium_Smoke.isPlaying && m.Magnesium_Bubbles.isPlaying && m.Zinc_Bubbles.isPlaying);
        Assert.False(m.Iorn_Bubbles.isPlaying || m.Zinc_Smoke.isPlaying);
        // By 30.6 s after the fourth fill, the colour changes have finished. Copper in copper
        // sulphate changes neither its metal nor its liquid.
        EngineLoop.Run(25.5f);
        Assert.Equal(Brown, ColorOf(m.Iorn));
        Assert.Equal(Black, ColorOf(m.Magnesium));
        Assert.Equal(Clear, ColorOf(m.Magnesium_IornSulphate));
        Assert.Equal(Black, ColorOf(m.Zinc));
        Assert.Equal(Grey, ColorOf(m.Copper));
        Assert.Equal(CuBlue, ColorOf(m.Copper_CopperSulphate));

        // ResetExp restores the starting colours, hides the solution layers and stops the
        // particles, so the dishes accept new fills.
        m.ResetExp();
        Assert.Equal(Grey, ColorOf(m.Iorn));
        Assert.Equal(FeGreen, ColorOf(m.Magnesium_IornSulphate));
        Assert.False(m.Magnesium_IornSulphate.activeSelf || m.Iorn_CopperSulphate.activeSelf);
        Assert.False(m.Magnesium_Smoke.isPlaying || m.Zinc_Bubbles.isPlaying);

        // After the reset a new combination works. Magnesium in zinc sulphate bubbles but, unlike
        // in iron sulphate, gives no smoke.
        EngineLoop.Collide(lab.ZnS, lab.MgDish);
        foreach (var dish in new[] { lab.IronDish, lab.CuDish, lab.ZnDish }) EngineLoop.Collide(lab.MgS, dish);
        EngineLoop.Run(5.1f);
        Assert.True(m.Magnesium_ZincSulphate.activeSelf);
        Assert.True(m.Magnesium_Bubbles.isPlaying);
        Assert.False(m.Magnesium_Smoke.isPlaying);
    }

    /// <summary>
    /// Parallel lists indexed by dish: index i holds dish number i + 1, its metal renderer, its
    /// four solutions, and the pipette with the same number.
    /// </summary>
    class PetriLab
    {
        public Controller Controller;
        public readonly List<PetriDish> Dishes = new List<PetriDish>();
        public readonly List<Pipette> Pipettes = new List<Pipette>();
        public readonly List<MeshRenderer> Metals = new List<MeshRenderer>();
        public readonly List<List<GameObject>> Solutions = new List<List<GameObject>>();
    }

    /// <summary>
    /// A shaderless material used only as an identity marker. Assert.Same on a metal's material
    /// tells whether dish 3's reaction swapped it in.
    /// </summary>
    static readonly Material Coated = new Material((Shader)null) { name = "Coated" };
    static PetriLab BuildPetriLab()
    {
        var lab = new PetriLab();
        EngineLoop.Build(() =>
        {
            lab.Controller = Make<Controller>();
            lab.Controller.OnUsedAllDishs = new UnityEngine.Events.UnityEvent();
            lab.Controller.OnResetAllDishs = new UnityEngine.Events.UnityEvent();
            for (int n = 1; n <= 4; n++)
            {
                var dish = Make<PetriDish>("Dish" + n);
                dish.gameObject.AddComponent<BoxCollider>();
                dish.OnAddSolutionToDish = new UnityEngine.Events.UnityEvent();
                var metal = new GameObject("Metal" + n).AddComponent<MeshRenderer>();
                metal.material.color = Grey;
                // Solutions are ordered ZnSO4, CuSO4, MgSO4, FeSO4. The test shows pipette n
                // lighting index n − 1; for example, pipette 2 lights CuSO4.
                var solutions = new List<GameObject> { Shown("ZnSO4", Clear, false), Shown("CuSO4", CuBlue, false), Shown("MgSO4", Clear, false), Shown("FeSO4", FeGreen, false) };
                var rows = new List<MetalProp>();
                // Only dish 3 gets a reaction row. With copper sulphate, solution number 2, it
                // bubbles, smokes, takes the Coated material and fades its solution toward Clear.
                if (n == 3) rows.Add(new MetalProp { InteractSolutionName = "CopperSulphate", InteractSolutionNumber = 2, HaveBubbels = true, HaveSmoke = true, HaveMaterialChange = true, HaveColorChange = true, NewMetalMaterial = Coated, NewSolutionColor = Clear });
                Lab.Set(dish, "PeterDishNumber", n); Lab.Set(dish, "MetalMaterial", metal);
                Lab.Set(dish, "Smoke", Make<ParticleSystem>("Smoke" + n)); Lab.Set(dish, "Bubbels", Make<ParticleSystem>("Bubbles" + n));
                Lab.Set(dish, "PipetteSolution", solutions); Lab.Set(dish, "MetalProperties", rows);
                lab.Dishes.Add(dish); lab.Metals.Add(metal); lab.Solutions.Add(solutions);
                // The Animator records the triggers a pipette fires, which the test reads back.
                var pipette = new GameObject("Pipette" + n, typeof(BoxCollider), typeof(Animator)).AddComponent<Pipette>();
                Lab.Set(pipette, "PipetteNumber", n);
                lab.Pipettes.Add(pipette);
            }
        });
        EngineLoop.Step();
        return lab;
    }

    /// <summary>
    /// Collides the pipette with the dish, runs 20 frames, then calls DisableAnimator by name
    /// through EngineLoop.Call instead of waiting on the animator.
    /// </summary>
    static void Drop(Pipette pipette, PetriDish dish)
    {
        EngineLoop.Collide(pipette.gameObject, dish.gameObject);
        EngineLoop.Step(20);
        EngineLoop.Call(pipette, "DisableAnimator", null);
    }

    [Fact]
    public void PetriDishesShowEachDropAndReactAfterTheFourthThenResetRestores()
    {
        var lab = BuildPetriLab();
        int added = 0;
        // Counts the dish 3 add event to prove that an accepted drop raises it exactly once.
        lab.Dishes[2].OnAddSolutionToDish.AddListener(() => added++);
        Drop(lab.Pipettes[1], lab.Dishes[2]);
        Assert.Equal("mg", lab.Pipettes[1].GetComponent<Animator>().Triggers[0]);
        Assert.True(lab.Solutions[2][1].activeSelf);
        Assert.Equal(1, added);
        // Dish 3 is already full, so pipette 1 is refused: no ZnSO4 layer appears and no trigger
        // fires.
        Drop(lab.Pipettes[0], lab.Dishes[2]);
        Assert.False(lab.Solutions[2][0].activeSelf);
        Assert.Empty(lab.Pipettes[0].GetComponent<Animator>().Triggers);
        // A collider without a Pipette must not start the dish's step.
        EngineLoop.Collide(new GameObject("Hand", typeof(BoxCollider)), lab.Dishes[1].gameObject);
        Assert.False(lab.Dishes[1].GetStepStarted());
        Drop(lab.Pipettes[0], lab.Dishes[0]);
        Drop(lab.Pipettes[3], lab.Dishes[1]);
        // With three dishes used, dish 3 still has not reacted after 6 s.
        EngineLoop.Run(6f);
        Assert.NotSame(Coated, lab.Metals[2].material);
        Drop(lab.Pipettes[2], lab.Dishes[3]);
        // The fourth dish starts the reaction, and the coating arrives between 3.5 s and 4 s after
        // it.
        EngineLoop.Run(3.5f);
        Assert.NotSame(Coated, lab.Metals[2].material);
        EngineLoop.Run(0.5f);
        Assert.Same(Coated, lab.Metals[2].material);
        // Bubbels is non-public, so it is read through reflection. Renaming that field breaks this
        // lookup only at run time.
        var bubbles = (ParticleSystem)typeof(PetriDish).GetField("Bubbels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lab.Dishes[2]);
        Assert.True(bubbles.isPlaying);
        // After 100 more frames, the CuSO4 red channel lies between 0.15 and 0.4, partway from
        // CuBlue's 0.1 toward Clear's 0.9. Dish 1 has no reaction row and keeps its material.
        EngineLoop.Step(100);
        var solution = ColorOf(lab.Solutions[2][1]);
        Assert.InRange(solution.r, CuBlue.r + 0.05f, Clear.r - 0.5f);
        Assert.NotSame(Coated, lab.Metals[0].material);

        // ResetAllDishes restores the material, colour, visibility and particles, and dish 3 then
        // accepts pipette 1's ZnSO4.
        lab.Controller.ResetAllDishes();
        Assert.NotSame(Coated, lab.Metals[2].material);
        Assert.Equal(Grey, lab.Metals[2].material.color);
        Assert.Equal(CuBlue, ColorOf(lab.Solutions[2][1]));
        Assert.False(lab.Solutions[2][1].activeSelf || bubbles.isPlaying);
        Drop(lab.Pipettes[0], lab.Dishes[2]);
        Assert.True(lab.Solutions[2][0].activeSelf);
    }

    [Fact]
    public void ADraggedPipetteFollowsTheMouseWithinItsLimitsAndReturnsOnRelease()
    {
        OnClickDisplacementExp drag = null;
        EngineLoop.Build(() =>
        {
            // The assertions expect the screen centre to map to the world origin through this
            // camera.
            Lab.MainCamera(new Vector3(0f, 0f, -10f));
            drag = new GameObject("Pipette", typeof(BoxCollider), typeof(Outline)).AddComponent<OnClickDisplacementExp>();
            drag.transform.position = new Vector3(0.5f, 1f, 0f);
            drag.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
            // With these limits, a drag to the screen's bottom-right corner is expected to stop at
            // x = 3, y = −1.
            drag.MovLimitX = new Vector2(3f, 0f);
            drag.MovLimitYL = 1f;
            drag.MovLimitYM = 2f;
        });
        EngineLoop.Step();
        EngineLoop.MouseDown(drag.gameObject);
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        EngineLoop.Step();
        // While dragged, the pipette follows the mouse and drops its 30° tilt.
        Assert.True(Vector3.Distance(Vector3.zero, drag.transform.position) < 1e-3f);
        Assert.Equal(Quaternion.identity, drag.transform.rotation);
        Input.mousePosition = new Vector3(Screen.width, 0f, 0f);
        EngineLoop.Step();
        Assert.True(Vector3.Distance(new Vector3(3f, -1f, 0f), drag.transform.position) < 1e-3f);
        // Releasing the mouse puts back both the starting position and the starting rotation.
        EngineLoop.MouseUp();
        EngineLoop.Step();
        Assert.Equal(new Vector3(0.5f, 1f, 0f), drag.transform.position);
        Assert.Equal(Quaternion.Euler(0f, 0f, 30f), drag.transform.rotation);
    }
}
