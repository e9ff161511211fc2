/*
 * Drives the examine feature end to end. Each test builds a room with a main camera, a HUD, a
 * player carrying ExamineSystem with its canvases, and a microscope ahead of the camera, then
 * feeds key, mouse and wheel input through EngineLoop steps and checks what the system changed.
 * Pointing at an item fills the info panel, E opens it before the inspector camera, F toggles the
 * note in view, and E again must undo every change. Press maps keys to controller axes when
 * inputType says so, so that field must be set before BuildRoom reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExamineTests : EngineTest
{
    /// <summary>
    /// Straight ahead of the main camera at the origin, so a centred mouse ray hits it; the closing
    /// test expects the item back exactly here.
    /// </summary>
    static readonly Vector3 ItemPlace = new Vector3(0f, 0f, 1.5f);

    ExamineSystem system;
    Camera mainCamera, inspectorCamera, rendererCamera;
    GameObject hud, crosshair, basicInfo, examinePanel, notePanel, renderImage, notesCanvas, noteList, slide, stage;
    Text itemName, description, noteText;
    RawImage blur;
    RectTransform notesSection;
    ExamineObject item;
    Transform icons;
    /// <summary>
    /// Copied into the input manager while the room is built, so a theory must set it before
    /// calling BuildRoom.
    /// </summary>
    ExaminInputManager.InputType inputType;

    /// <summary>
    /// Every UI node gets a RectTransform and is parented without keeping its world position; nodes
    /// built inactive are the panels the system is expected to switch on.
    /// </summary>
    static GameObject Node(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static T Node<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Node(parent, name, active).AddComponent<T>();
    }

    /// <summary>
    /// With scale 0.3, the 2-unit box collider is 0.6 units wide in the world. The notes sit on
    /// opposite sides along local z, Eyepiece at -1.2 and Mirror at +1.2; the tests expect the
    /// Eyepiece icon first and the Mirror icon only after the item is turned round.
    /// </summary>
    ExamineObject Microscope(string name, Vector3 place)
    {
        var go = Lab.Thing(name, position: place);
        go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        go.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
        var examine = go.AddComponent<ExamineObject>();
        examine.DisplaName = name;
        examine.Desciption = "A light microscope.";
        examine.DistanceFromCamera = 0.8f;
        var holder = new GameObject("Notes");
        holder.transform.SetParent(go.transform, false);
        foreach (var (note, z, text) in new[] { ("Eyepiece", -1.2f, "Look through here."), ("Mirror", 1.2f, "Lights the slide.") })
        {
            var n = Lab.Thing(note, parent: holder.transform);
            n.transform.localPosition = new Vector3(0.667f, 0f, z);
            n.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            examine.Notes.Add(new NoteStracture(n, text, false));
        }
        return examine;
    }

    /// <summary>
    /// Several nodes, such as Dot, the side panel images and DialogPanel, are built but kept in no
    /// field, so only the tree holds them; the rest are kept so assertions can read them.
    /// </summary>
    void BuildRoom(ExamineSystem.BlurType blurType = ExamineSystem.BlurType.High)
    {
        EngineLoop.Build(() =>
        {
            mainCamera = Lab.MainCamera(Vector3.zero);
            hud = new GameObject("HUD");
            hud.AddComponent<Canvas>();
            crosshair = new GameObject("Crosshair");

            var player = new GameObject("Player");
            system = player.AddComponent<ExamineSystem>();
            system.GetComponent<ExaminInputManager>().Type = inputType;
            // Its Textures map is read back by name in the blur assertions.
            system.compShader = new ComputeShader();
            system._BlurType = blurType;
            // The crosshair is expected hidden on open and shown again on close.
            system.DisablingList = new[] { crosshair };
            system.SearchIconInstance = Node(null, "Search icon");
            system.SearchIconInstance.GetComponent<RectTransform>().sizeDelta = new Vector2(20f, 20f);

            var canvas = Node(player, "Examine Canvas");
            canvas.AddComponent<Canvas>();
            Node<Image>(canvas, "Dot");
            basicInfo = Node(canvas, "BasicInfoPanel", false);
            itemName = Node<Text>(Node(basicInfo, "PanelU"), "ItemName");
            var panelB = Node(basicInfo, "PanelB");
            Node<Text>(panelB, "Examine");
            Node<Image>(panelB, "ExamineIcon");

            examinePanel = Node(canvas, "ExaminePanel", false);
            var side = Node(examinePanel, "SideInfoPanel");
            for (int i = 1; i <= 4; i++) Node<Image>(Node(side, "Panel" + i), "Image");
            description = Node<Text>(examinePanel, "DescriptionText");
            notePanel = Node(examinePanel, "NotePanel", false);
            noteText = Node<Text>(notePanel, "NoteText");
            icons = Node(examinePanel, "NoteSearchIcons").transform;
            rendererCamera = Node<Camera>(examinePanel, "RendererCamera", false);
            renderImage = Node<RawImage>(examinePanel, "RawImage", false).gameObject;
            inspectorCamera = Node<Camera>(examinePanel, "InspectorCamera", false);
            Node<Text>(Node(examinePanel, "DialogPanel", false), "Dialog");
            blur = Node<RawImage>(examinePanel, "BlurBG");

            notesCanvas = Node(player, "Notes Canvas", false);
            notesCanvas.AddComponent<Canvas>();
            notesSection = Node<RectTransform>(notesCanvas, "Notes Section");
            notesSection.anchoredPosition3D = new Vector3(10f, 0f, 0f);

            item = Microscope("Microscope", ItemPlace);
            item.gameObject.AddComponent<MouseTarget2D>();
            // The stage keeps layer Water so the closing test can tell a per-object layer restore
            // from one that sets the whole hierarchy to the item's layer.
            stage = new GameObject("Stage") { layer = LayerMask.NameToLayer("Water") };
            stage.transform.SetParent(item.transform, false);
            // Lives under the HUD and starts inactive; on open it is expected active even though
            // the HUD itself is hidden.
            noteList = Node(hud, "Microscope notes", false);
            item.NoteUI = noteList;
            slide = new GameObject("Slide");
            slide.transform.position = new Vector3(0f, -0.5f, 1.5f);
            // Lies outside the item; it is expected to be parented to the item while open and left
            // with no parent after close.
            item.RelatedGameObjects.Add(slide);
        });
        // Screen centre, so the first step's pointing ray from the main camera hits the microscope
        // straight ahead.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        EngineLoop.Step();
    }

    void Press(KeyCode key)
    {
        if (inputType == ExaminInputManager.InputType.Controller)
        {
            // A controller has no keys: E maps to the Submit axis and any other key to Jump, and
            // the axis is held for four steps instead of the single step a key gets.
            string button = key == KeyCode.E ? "Submit" : "Jump";
            Input.SetAxis(button, 1f);
            EngineLoop.Step(4);
            Input.SetAxis(button, 0f);
            return;
        }
        Input.SetKey(key, true);
        EngineLoop.Step();
        Input.SetKey(key, false);
    }

    void OpenMicroscope()
    {
        Press(KeyCode.E);
        // Lets the move towards the inspector camera finish before the assertions; closing waits 1
        // second instead.
        EngineLoop.Run(0.6f);
    }

    Vector2 IconSize(string note) { return icons.Find(note).GetComponent<RectTransform>().sizeDelta; }

    [Fact]
    public void PointingShowsTheNameAndInspectBringsTheItemBeforeTheInspectorCamera()
    {
        BuildRoom();
        Assert.True(basicInfo.activeSelf);
        Assert.Equal("Microscope", itemName.text);

        Cursor.lockState = CursorLockMode.Locked;
        OpenMicroscope();
        // 0.8 is the microscope's DistanceFromCamera, measured from the camera at the origin along
        // z.
        Assert.True(Vector3.Distance(new Vector3(0f, 0f, 0.8f), item.transform.position) < 0.001f);
        Assert.True(examinePanel.activeSelf);
        Assert.Equal("A light microscope.", description.text);
        Assert.True(inspectorCamera.gameObject.activeSelf && renderImage.activeSelf);
        Assert.False(mainCamera.gameObject.activeSelf || hud.activeSelf || crosshair.activeSelf);
        Assert.Equal(LayerMask.NameToLayer("Inspect"), item.gameObject.layer);
        Assert.False(item.GetComponent<MouseTarget2D>().enabled);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.IsType<RenderTexture>(blur.texture);
        Assert.Same(blur.texture, system.compShader.Textures["Result"]);
        Assert.Equal(new Color(.5f, .5f, .5f, 1f), blur.color);
        Assert.True(notesCanvas.activeSelf && noteList.activeSelf);
        Assert.Equal(-620f, notesSection.anchoredPosition3D.x, 3);
        Assert.Same(item.transform, slide.transform.parent);
    }

    [Fact]
    public void TheMouseTurnsTheItemTheWheelZoomsAndTheNoteInViewShowsItsText()
    {
        BuildRoom();
        OpenMicroscope();
        // Only the Eyepiece, on the camera side, has an icon, sized 35 by 35 although the search
        // icon template is 20 by 20.
        Assert.Equal(new Vector2(35f, 35f), IconSize("Eyepiece"));
        Assert.Null(icons.Find("Mirror"));
        Press(KeyCode.F);
        Assert.True(notePanel.activeSelf);
        Assert.Equal("Look through here.", noteText.text);
        Press(KeyCode.F);
        Assert.False(notePanel.activeSelf);

        // Holding the left button while Mouse X is 60 for one step turns the item about 180
        // degrees, which swaps which note has an icon.
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse X", 60f);
        EngineLoop.Step();
        Input.SetMouseButton(0, false);
        Input.SetAxis("Mouse X", 0f);
        EngineLoop.Step();
        Assert.True(Vector3.Angle(Vector3.forward, item.transform.forward) > 179f);
        Assert.Equal(new Vector2(35f, 35f), IconSize("Mirror"));
        Assert.Null(icons.Find("Eyepiece"));
        Press(KeyCode.F);
        Assert.Equal("Lights the slide.", noteText.text);

        // Each scroll changes the renderer camera's field of view from its default of 60: one
        // notch gives 50, ten more stop at 30 and ten back stop at 80, so both ends of the range
        // are pinned.
        foreach (var (scroll, fov) in new[] { (1f, 50f), (10f, 30f), (-10f, 80f) })
        {
            Input.mouseScrollDelta = new Vector2(0f, scroll);
            EngineLoop.Step();
            Assert.Equal(fov, rendererCamera.fieldOfView, 3);
        }
        Input.mouseScrollDelta = Vector2.zero;
    }

    [Theory]
    [InlineData(ExaminInputManager.InputType.KeyboardAndMouse)]
    [InlineData(ExaminInputManager.InputType.Controller)]
    public void InspectAgainPutsTheItemBackAndRestoresEveryCameraCanvasLayerAndComponent(ExaminInputManager.InputType type)
    {
        inputType = type;
        BuildRoom();
        // A null entry makes the open and close pass run over a gap in the list.
        system.DisablingList = new[] { crosshair, null };
        Cursor.lockState = CursorLockMode.Locked;
        OpenMicroscope();
        // Kept from the open state so the final check can show that closing cleared or released
        // each of them.
        Texture shot = system.compShader.Textures["Text"], bg = blur.texture, rt = rendererCamera.targetTexture;
        Press(KeyCode.F);
        Assert.True(examinePanel.activeSelf && notePanel.activeSelf);
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse X", 20f);
        Input.mouseScrollDelta = new Vector2(0f, 2f);
        EngineLoop.Step();
        Input.SetMouseButton(0, false);
        Input.SetAxis("Mouse X", 0f);
        Input.mouseScrollDelta = Vector2.zero;
        // F shuts the note before E closes the item, after the rotation and zoom that closing must
        // undo.
        Press(KeyCode.F);

        Press(KeyCode.E);
        EngineLoop.Run(1f);
        Assert.True(Vector3.Distance(ItemPlace, item.transform.position) < 0.001f);
        Assert.True(Quaternion.Angle(Quaternion.identity, item.transform.rotation) < 0.01f);
        Assert.True(mainCamera.gameObject.activeSelf && hud.activeSelf && crosshair.activeSelf);
        Assert.False(inspectorCamera.gameObject.activeSelf || renderImage.activeSelf || examinePanel.activeSelf);
        Assert.False(notePanel.activeSelf || notesCanvas.activeSelf || noteList.activeSelf);
        Assert.Equal(60f, rendererCamera.fieldOfView, 3);
        Assert.Equal(0, item.gameObject.layer);
        Assert.Equal(LayerMask.NameToLayer("Water"), stage.layer);
        Assert.True(item.GetComponent<MouseTarget2D>().enabled);
        Assert.Null(slide.transform.parent);
        // Every note icon made while the item was open is expected removed.
        Assert.Equal(0, icons.childCount);
        Assert.True(basicInfo.activeSelf);
        Assert.Equal("Microscope", itemName.text);
        // The lock was Locked before opening and None while open, and must come back to Locked.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(shot == null && bg == null && rt == null);
    }

    [Fact]
    public void TheNameShowsAgainForTheNextItemButNotForOneOutOfReach()
    {
        BuildRoom();
        ExamineObject far = null, other = null;
        EngineLoop.Build(() =>
        {
            far = Microscope("Far microscope", new Vector3(-1f, 0f, 4f));
            other = Microscope("Balance", new Vector3(1f, 0f, 1.5f));
        });
        // The null target aims 3 units above the item, where nothing is; the far microscope at z 4
        // is expected out of reach, so the panel hides instead of showing its name.
        foreach (var (target, shown) in new[] { (null, false), (item, true), (other, true), (far, false) })
        {
            var place = target == null ? new Vector3(0f, 3f, 1.5f) : target.transform.position;
            Input.mousePosition = mainCamera.WorldToScreenPoint(place);
            EngineLoop.Step();
            Assert.Equal(shown, basicInfo.activeSelf);
            if (shown) Assert.Equal(target.DisplaName, itemName.text);
        }
        // E while pointing at the far microscope must neither open it nor move it.
        Press(KeyCode.E);
        EngineLoop.Run(0.5f);
        Assert.False(examinePanel.activeSelf);
        Assert.Equal(new Vector3(-1f, 0f, 4f), far.transform.position);
    }

    /// <summary>
    /// Only High blur produces a render texture; Low and Off leave the texture empty, set no shader
    /// textures and only tint, Low with grey 0.1 and alpha 0.8 against High's 0.5 and 1.
    /// </summary>
    [Theory]
    [InlineData(ExamineSystem.BlurType.Low, .1f, .8f)]
    [InlineData(ExamineSystem.BlurType.Off, 0f, 0f)]
    public void LowBlurAndOffOnlyTintTheBackground(ExamineSystem.BlurType blurType, float grey, float alpha)
    {
        BuildRoom(blurType);
        OpenMicroscope();
        Assert.Null(blur.texture);
        Assert.Equal(new Color(grey, grey, grey, alpha), blur.color);
        Assert.Empty(system.compShader.Textures);
    }
}
