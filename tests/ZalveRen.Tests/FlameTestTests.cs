/*
 * Checks the flame test experiment. One scene holds a step manager, a water bottle, forceps, five
 * salt tubes with their liquids and flames, a burner, a bin and five draggable result cards with
 * matching slots, and the tests push the step counter forward through mouse presses, collisions
 * and timed runs. The first test dissolves the salts; the second runs five rounds of cotton,
 * solution, flame, card and bin until the English shell shows its reset button; the third drives
 * the results table and the colour grid on their own. Script members are wired by name through
 * Lab.Set, so the salt spellings must match them exactly.
 */
using System.Collections.Generic;
using System.Linq;
using LiquidVolumeFX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlameTestTests : EngineTest
{
    /// <summary>
    /// Spelled as the script members are; the order fixes the index shared by tubes, liquids,
    /// flames, cards and slots, and the order the experiment expects them in.
    /// </summary>
    static readonly string[] Salts = { "CopperSulphate", "LithuimChloride", "IornChloride", "SoduimChloride", "BaruimChloride" };
    ExperimentStepManager steps;
    WaterBottelScript_AtomicEmission bottle;
    ForcepsScript_AtomicEmission forceps;
    GameObject[] tubes, liquids, fires, cards, slots;
    GameObject cottonPlate, flame, bin, burner;
    Button back;
    MainUIManagerAnimator arabicShell;
    MainUIManagerEnglish englishShell;

    /// <summary>
    /// SlotFilled is static and outlives a test, so each test starts with it cleared; tests run one
    /// at a time, so no other test sees the change mid-run.
    /// </summary>
    public FlameTestTests() { ForcepsScript_AtomicEmission.SlotFilled = false; }

    static T Shell<T>(GameObject canvas) where T : MonoBehaviour
    {
        // Only the shell's reset button is read here (the shell's intro is the shell's test), so the
        // manager stays disabled.
        var shell = canvas.AddComponent<T>();
        shell.enabled = false;
        // Each shell gets an inactive reset canvas and a reset transform, both of which the last
        // round checks.
        Lab.Set(shell, "ResetButtonCanvas", Lab.Off("Reset Canvas"));
        Lab.Set(shell, "ResetButtonTransf", new GameObject("Reset Button").AddComponent<RectTransform>());
        return shell;
    }

    void BuildScene()
    {
        EngineLoop.Build(() =>
        {
            Lab.MainCamera(new Vector3(0f, 0f, -10f));
            steps = Lab.StepManager(0);
            var language = new GameObject("Language").AddComponent<ExperimentLanguageManager>();
            // English is the current language, so only the English result text and the English
            // shell are expected to react.
            language.CurrentLanguage = LanguageType.English;
            arabicShell = Shell<MainUIManagerAnimator>(new GameObject("Arabic Shell"));
            englishShell = Shell<MainUIManagerEnglish>(new GameObject("English Shell"));

            bottle = Lab.Thing("Water Bottle").AddComponent<WaterBottelScript_AtomicEmission>();
            bottle.gameObject.AddComponent<Animation>();
            bottle.gameObject.AddComponent<MouseTarget2D>();
            bottle.LanguageManager = language;
            bottle.UIManager = new GameObject("UI").AddComponent<UIManager_AtomicEmmision>();
            bottle.BaruimCholorideTextArabic = new GameObject("Result Arabic", typeof(Animation));
            bottle.BaruimCholorideTextEnglish = new GameObject("Result English", typeof(Animation));
            forceps = Lab.Thing("Forceps").AddComponent<ForcepsScript_AtomicEmission>();
            forceps.gameObject.AddComponent<Animation>();
            forceps.gameObject.AddComponent<MouseTarget2D>();
            // All five arrays share the index of Salts.
            tubes = new GameObject[5]; liquids = new GameObject[5]; fires = new GameObject[5]; cards = new GameObject[5]; slots = new GameObject[5];
            var table = new GameObject("Table");
            for (int i = 0; i < 5; i++)
            {
                string salt = Salts[i];
                tubes[i] = Lab.Thing(salt + " Tube", salt);
                tubes[i].AddComponent<Animation>();
                tubes[i].AddComponent<MouseTarget2D>();
                liquids[i] = Lab.Off(salt + " Liquid", typeof(LiquidVolume));
                // Member names are built from the salt, for example CopperSulphate_Ps,
                // CopperSulphateTestTube and CopperSulphateLiquid on the bottle.
                Lab.Set(bottle, salt + "_Ps", new GameObject(salt + " Pour").AddComponent<ParticleSystem>());
                Lab.Set(bottle, salt + "TestTube", tubes[i]);
                Lab.Set(bottle, salt + "Liquid", liquids[i]);
                Lab.Set(bottle, salt + "Spherer", new GameObject(salt + " Grains"));
                // The material colour for salt i is (0.1i, 0.5, 1, 1); for i = 0 that is (0, 0.5,
                // 1, 1), and the dissolve test expects liquid colour (0, 0.5, 1, 0.1) after
                // pouring into that tube.
                Lab.Set(bottle, salt + "Material", new Material((Shader)null) { color = new Color(0.1f * i, 0.5f, 1f, 1f) });
                Lab.Set(forceps, salt + "TestTube", tubes[i]);
                Lab.Set(forceps, salt + "Fire", fires[i] = Lab.Off(salt + " Flame"));

                // The slot and the card's ItemNname carry the same salt name; the drag assertions
                // expect a card to settle only in the slot of its own index.
                slots[i] = new GameObject(salt);
                slots[i].transform.SetParent(table.transform);
                slots[i].AddComponent<InventorySlot>().wrong = Lab.Off("Wrong " + salt);
                var card = new GameObject(salt + " Card").AddComponent<DraggableItem>();
                card.image = card.gameObject.AddComponent<Image>();
                card.ItemNname = new GameObject(salt);
                card.transform.SetParent(table.transform);
                cards[i] = card.gameObject;
            }
            // Alpha is 0.2 here, while the held cotton is expected to end up with the same colour
            // at alpha 1.
            forceps.CopperSulphateColor = new Color(0f, 0.4f, 1f, 0.2f);
            forceps.Cottons = Enumerable.Range(0, 5).Select(i => new GameObject("Cotton " + i)).ToList();
            forceps.ChildCotton = new GameObject("Held Cotton", typeof(MeshRenderer));
            forceps.FireScript = (burner = Lab.Thing("Burner")).AddComponent<StartFire>();
            forceps.FireScript.FirePS = Lab.Off("Burner Flame");
            forceps.ForcepsFireTransfom = new GameObject("In The Flame").transform;
            forceps.ForcepsFireTransfom.position = new Vector3(3f, 1f, 0f);
            forceps.FireVirtualCam = Lab.Off("Flame Camera");
            forceps.BackButton = Lab.Off("Back", typeof(Button));
            back = forceps.BackButton.GetComponent<Button>();
            // The rounds press this button to leave the flame view through ReturnFireCamera.
            back.onClick.AddListener(forceps.ReturnFireCamera);
            forceps.Trash = new GameObject("Bin Lid", typeof(Animation));
            forceps.ArabicUI = arabicShell;
            forceps.EnglishUI = englishShell;
            forceps.LanguageManager = language;
            forceps.EnglishTableChoiceSlots = Enumerable.Range(0, 5).Select(i => Lab.Off("English Choices " + i)).ToArray();
            forceps.ArabicTableChoiceSlots = Enumerable.Range(0, 5).Select(i => Lab.Off("Arabic Choices " + i)).ToArray();
            // The three targets the forceps is collided with in each round: cotton plate, burner
            // flame and bin.
            cottonPlate = Lab.Thing("Cotton Plate", "CottonPlate");
            flame = Lab.Thing("Flame", "Fire");
            bin = Lab.Thing("Bin", "trash");
        });
        // One step so the scene's start-up runs before any test input.
        EngineLoop.Step();
    }

    [Fact]
    public void PouringWaterWhileDraggingDissolvesTheFiveSaltsInOrderThenTheResultFadesIn()
    {
        BuildScene();
        // A collision before the bottle is pressed plays nothing.
        EngineLoop.Collide(bottle.gameObject, tubes[0]);
        EngineLoop.Step();
        Assert.Null(bottle.GetComponent<Animation>().LastPlayed);
        // While the bottle is held, touching tube 1 out of order plays nothing; only tube 0, the
        // current step, starts its pour animation.
        EngineLoop.MouseDown(bottle.gameObject);
        EngineLoop.Collide(bottle.gameObject, tubes[1]);
        EngineLoop.Collide(bottle.gameObject, tubes[0]);
        Assert.Equal(new[] { "WaterBottel_CopperSulphate Anim" }, bottle.GetComponent<Animation>().Played);
        // Eight seconds lets each pour finish; each salt advances the step by one, from 0 through
        // 4.
        EngineLoop.Run(8f);
        Assert.True(liquids[0].activeSelf);
        Assert.Equal(new Color(0f, 0.5f, 1f, 0.1f), liquids[0].GetComponent<LiquidVolume>().liquidColor1);
        for (int i = 1; i < 5; i++)
        {
            Assert.Equal(i, steps.CurrentStep);
            EngineLoop.Collide(bottle.gameObject, tubes[i]);
            EngineLoop.Run(8f);
        }
        Assert.True(liquids.All(l => l.activeSelf));
        // The English result fades in half a second after the last salt, and the step reaches 5
        // after another 1.5 seconds.
        EngineLoop.Run(0.5f);
        Assert.Equal("ColorFade", bottle.BaruimCholorideTextEnglish.GetComponent<Animation>().LastPlayed);
        Assert.Null(bottle.BaruimCholorideTextArabic.GetComponent<Animation>().LastPlayed);
        EngineLoop.Run(1.5f);
        Assert.Equal(5, steps.CurrentStep);
    }

    [Fact]
    public void FiveRoundsOfCottonSolutionFlameAndCardEndWithTheResetButtonOfTheShellInUse()
    {
        BuildScene();
        // Starts at the step the dissolving test ends on, with the burner lit by a click.
        steps.CurrentStep = 5;
        EngineLoop.Click(burner);
        for (int i = 0; i < 5; i++)
        {
            EngineLoop.MouseDown(forceps.gameObject);
            EngineLoop.Collide(forceps.gameObject, cottonPlate);
            EngineLoop.Run(4f);
            Assert.False(forceps.Cottons[i].activeSelf);
            EngineLoop.Collide(forceps.gameObject, tubes[i]);
            EngineLoop.Run(2.5f);
            // Each round moves the step by five: 5i+7 after the solution, 5i+8 in the flame and
            // 5i+10 after the bin. Round 0 gives 7, 8 and 10, round 4 gives 27, 28 and 30, and
            // each round starts at 5i+5, where the previous one ended.
            Assert.Equal(5 * i + 7, steps.CurrentStep);
            EngineLoop.Collide(forceps.gameObject, flame);
            EngineLoop.MouseUp();
            EngineLoop.Run(2f);
            Assert.True(fires[i].activeSelf && forceps.FireVirtualCam.activeSelf && forceps.EnglishTableChoiceSlots[i].activeSelf);
            Assert.Equal(new Vector3(3f, 1f, 0f), forceps.transform.position);
            Assert.Equal(5 * i + 8, steps.CurrentStep);
            if (i == 0)
            {
                Assert.Equal(new Color(0f, 0.4f, 1f, 1f), forceps.ChildCotton.GetComponent<MeshRenderer>().material.color);
                // Back pressed before the right card is placed leaves the flame camera on; a wrong
                // card shows that slot's wrong marker and stays beside the slots instead of
                // entering one.
                back.Press();
                Assert.True(forceps.FireVirtualCam.activeSelf);
                EngineLoop.DragUI(cards[0], slots[1]);
                Assert.True(slots[1].GetComponent<InventorySlot>().wrong.activeSelf);
                Assert.Same(slots[1].transform.parent, cards[0].transform.parent);
            }
            EngineLoop.DragUI(cards[i], slots[i]);
            Assert.Same(slots[i].transform, cards[i].transform.parent);
            // A placed card's image is expected to become fully transparent.
            Assert.Equal(0f, cards[i].GetComponent<Image>().color.a);
            // The reset button stays hidden until all five rounds are done.
            Assert.False(englishShell.ResetButtonCanvas.activeSelf);
            back.Press();
            Assert.False(fires[i].activeSelf || forceps.FireVirtualCam.activeSelf);
            EngineLoop.MouseDown(forceps.gameObject);
            EngineLoop.Collide(forceps.gameObject, bin);
            EngineLoop.Run(4f);
            EngineLoop.MouseUp();
            Assert.Equal("TrashClose Anim", forceps.Trash.GetComponent<Animation>().LastPlayed);
            Assert.Equal(5 * i + 10, steps.CurrentStep);
        }
        // 0.7 seconds after the last bin, the English shell's reset canvas shows with its button
        // at y 15, while the Arabic one stays off.
        EngineLoop.Run(0.7f);
        Assert.True(englishShell.ResetButtonCanvas.activeSelf);
        Assert.Equal(15f, englishShell.ResetButtonTransf.anchoredPosition3D.y, 3);
        Assert.False(arabicShell.ResetButtonCanvas.activeSelf);
    }

    [Fact]
    public void TheTableSlidesOpenAndShutAndEachReturnShowsTheNextColourSlot()
    {
        var table = new GameObject("Table").AddComponent<AtomicEmmisionTableAnimator>();
        table.TablePanel = new GameObject("Panel").AddComponent<RectTransform>();
        table.TableArrow = new GameObject("Arrow").AddComponent<RectTransform>();
        table.TableArrowButton = new GameObject("Arrow Button").AddComponent<Image>();
        table.TableArrowImageOpen = new GameObject("Open Icon");
        table.TableArrowImageClose = Lab.Off("Close Icon");
        // Opening moves the panel to x -121.5 and shows the close icon; shutting moves it to 120.6
        // and shows the open icon, each within 0.8 seconds.
        table.ToggleTablePanel();
        EngineLoop.Run(0.8f);
        Assert.Equal(-121.5f, table.TablePanel.anchoredPosition.x, 3);
        Assert.True(table.TableArrowImageClose.activeSelf && !table.closed);
        table.ToggleTablePanel();
        EngineLoop.Run(0.8f);
        Assert.Equal(120.6f, table.TablePanel.anchoredPosition.x, 3);
        Assert.True(table.closed && table.TableArrowImageOpen.activeSelf);

        // Each OnReturn switches on the next colour slot; with three slots, the third call finds
        // none left and all stay active without error.
        var grid = new GameObject("Grid").AddComponent<GridManagerScript_AtomicEmmision>();
        grid.ColorsSlots = new List<GameObject> { new GameObject("Slot 0"), Lab.Off("Slot 1"), Lab.Off("Slot 2") };
        grid.OnReturn();
        Assert.Equal(new[] { true, true, false }, grid.ColorsSlots.Select(s => s.activeSelf));
        grid.OnReturn();
        grid.OnReturn();
        Assert.True(grid.ColorsSlots.All(s => s.activeSelf));
    }
}
