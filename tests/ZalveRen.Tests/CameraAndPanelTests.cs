/*
 * Drives camera rigs, UI panels, tutorial hints and small interaction scripts through the
 * EngineLoop harness, then checks the state each one leaves behind. Each test builds its scene
 * inside EngineLoop.Build. It then feeds simulated input (Input axes, keys, mouse buttons and
 * pointer events) and advances time, with Step counting frames and Run counting seconds, before
 * asserting. The static helpers pair each input change with its release, so a helper's key, button
 * or scroll value is not left set for later frames. The numbers in the assertions are the only
 * statement here of each script's speeds, steps and limits.
 */
using System.Collections.Generic;
using Cinemachine;
using Obi;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CameraAndPanelTests : EngineTest
{
    /// <summary>
    /// Each call makes a fresh PointerEventData bound to the current EventSystem; the handlers
    /// under test receive it, but no assertion reads it.
    /// </summary>
    static PointerEventData Pointer() { return new PointerEventData(EventSystem.current); }

    /// <summary>
    /// Starts the object inactive, so a test can tell whether the script under test switched it on.
    /// </summary>
    static GameObject Hidden(string name) { var go = new GameObject(name); go.SetActive(false); return go; }

    /// <summary>
    /// Gives the component a RectTransform placed at a screen point, so raycasts and rectangle
    /// checks at that point have something to hit.
    /// </summary>
    static T Ui<T>(string name, Vector2 at) where T : Component
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>().position = at;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A click spread over two frames: the button is down for one Step and up on the next, so a
    /// script reading presses and releases sees one of each.
    /// </summary>
    static void Press(Vector2 at)
    {
        Input.mousePosition = at;
        Input.SetMouseButton(0, true);
        EngineLoop.Step();
        Input.SetMouseButton(0, false);
        EngineLoop.Step();
    }

    /// <summary>
    /// Holds the key for the given seconds of game time, then releases it.
    /// </summary>
    static void Hold(KeyCode key, float seconds) { Input.SetKey(key, true); EngineLoop.Run(seconds); Input.SetKey(key, false); }

    /// <summary>
    /// The axis goes back to zero after the frames so no later frame keeps scrolling; the total
    /// input is axis times frames, e.g. 0.1 over 20 frames.
    /// </summary>
    static void Scroll(float axis, int frames) { Input.SetAxis("Mouse ScrollWheel", axis); EngineLoop.Step(frames); Input.SetAxis("Mouse ScrollWheel", 0f); }

    [Fact]
    public void LabCameraPansWithinItsLimitsZoomsBetween15And65OutsideTheUiAndResetsWithR()
    {
        CameraSimple rig = null;
        EngineLoop.Build(() =>
        {
            // The start position (0, 2, -5) is what R must restore; panLimit x of 1 caps sideways
            // travel.
            rig = Lab.MainCamera(new Vector3(0f, 2f, -5f)).gameObject.AddComponent<CameraSimple>();
            rig.panLimit = new Vector2(1f, 0f);
            rig.minZ = -10f;
        });
        var camera = rig.GetComponent<Camera>();
        // One second of D would carry past x = 1; the pan is expected to stop at the limit.
        Hold(KeyCode.D, 1f);
        Assert.Equal(1f, rig.transform.position.x, 3);
        // With the rig told the pointer is over the UI, three frames of scroll must leave the
        // field of view at 60.
        rig.insideUI();
        Scroll(0.1f, 3);
        Assert.Equal(60f, camera.fieldOfView);
        rig.outsideUI();
        // Twenty frames of +0.1 run past the zoom range, which is expected to stop at 15; the
        // reverse run stops at 65.
        Scroll(0.1f, 20);
        Assert.Equal(15f, camera.fieldOfView);
        Scroll(-0.1f, 20);
        Assert.Equal(65f, camera.fieldOfView);
        // R restores both the start position and a field of view of 60, whatever the zoom was.
        Hold(KeyCode.R, 0.02f);
        Assert.Equal(new Vector3(0f, 2f, -5f), rig.transform.position);
        Assert.Equal(60f, camera.fieldOfView);
    }

    [Fact]
    public void VirtualCameraPansAndZoomsAndTheObjectCameraOrbitsItsTargetOnARightDrag()
    {
        VirtualCameraMyscript pan = null;
        CamScriptObjects orbit = null;
        var target = new GameObject("Model").transform;
        EngineLoop.Build(() =>
        {
            pan = new GameObject("CM vcam").AddComponent<VirtualCameraMyscript>();
            pan.CVR = pan.gameObject.AddComponent<CinemachineVirtualCamera>();
            pan.panLimit = new Vector2(2f, 0f);
            orbit = new GameObject("CM object cam").AddComponent<CamScriptObjects>();
            // The orbit camera sits 10 units from the target at the origin; the drag checks below
            // rely on that radius.
            orbit.transform.position = new Vector3(0f, 0f, -10f);
            orbit.virtualCamera = orbit.gameObject.AddComponent<CinemachineVirtualCamera>();
            orbit.target = target;
            orbit.cursorTexture = new Texture2D(8, 8);
        });
        // One second of A against panLimit x of 2 ends at the negative limit.
        Hold(KeyCode.A, 1f);
        Assert.Equal(-2f, pan.transform.position.x, 3);
        // One frame of scroll is expected to leave the pan lens at 55 and the orbit lens at 56,
        // with the orbit camera looking at the target.
        Scroll(0.1f, 1);
        Assert.Equal(55f, pan.CVR.m_Lens.FieldOfView);
        Assert.Equal(56f, orbit.virtualCamera.m_Lens.FieldOfView, 3);
        Assert.Same(target, orbit.virtualCamera.LookAt);

        Input.mousePosition = new Vector3(100f, 100f);
        // Right button down swaps in the cursor texture before any movement.
        Input.SetMouseButton(1, true);
        EngineLoop.Step();
        Assert.Same(orbit.cursorTexture, Cursor.Current);
        // A 30-pixel horizontal move in one frame keeps the radius at 10 and makes x equal 10·sin
        // 6°, so the orbit turns 6 degrees, 0.2 degrees per pixel here.
        Input.mousePosition = new Vector3(130f, 100f);
        EngineLoop.Step();
        // Release restores the default cursor, seen as a null Cursor.Current.
        Input.SetMouseButton(1, false);
        EngineLoop.Step();
        Assert.Equal(10f, orbit.transform.position.magnitude, 3);
        Assert.Equal(10f * Mathf.Sin(6f * Mathf.Deg2Rad), orbit.transform.position.x, 3);
        Assert.Null(Cursor.Current);
    }

    [Fact]
    public void ZoomButtonsZoomTheStepManagersCameraWhileHeldAndResetPutsItBack()
    {
        ExperimentStepManager steps = null;
        UIZoomIn zoomIn = null;
        UIZoomOut zoomOut = null;
        UIresetcampos reset = null;
        EngineLoop.Build(() =>
        {
            steps = Lab.StepManager();
            steps.VirtualCamera = new GameObject("CM vcam").AddComponent<CinemachineVirtualCamera>();
            // Set before VCposANDrot is added, so (1, 2, 3) is the pose the reset is expected to
            // return to.
            steps.VirtualCamera.transform.position = new Vector3(1f, 2f, 3f);
            zoomIn = Make<UIZoomIn>();
            zoomOut = Make<UIZoomOut>();
            reset = Make<UIresetcampos>();
            reset.gob = steps.VirtualCamera.gameObject.AddComponent<VCposANDrot>();
            reset.gob1 = steps.VirtualCamera.gameObject;
            reset.vcam = steps.VirtualCamera;
        });
        var lens = steps.VirtualCamera;
        // After one second held the lens reads 50; five more seconds run into the lower limit of
        // 15.
        zoomIn.OnPointerDown(Pointer());
        EngineLoop.Run(1f);
        Assert.Equal(50f, lens.m_Lens.FieldOfView, 3);
        EngineLoop.Run(5f);
        zoomIn.OnPointerUp(Pointer());
        Assert.Equal(15f, lens.m_Lens.FieldOfView);
        // Six seconds of zoom out reach the upper limit of 65.
        zoomOut.OnPointerDown(Pointer());
        EngineLoop.Run(6f);
        zoomOut.OnPointerUp(Pointer());
        Assert.Equal(65f, lens.m_Lens.FieldOfView);

        lens.transform.position = new Vector3(5f, 5f, 5f);
        // campos is called directly, not through a pointer event, and must restore both the stored
        // position and a field of view of 50.
        reset.campos();
        Assert.Equal(new Vector3(1f, 2f, 3f), lens.transform.position);
        Assert.Equal(50f, lens.m_Lens.FieldOfView);
    }

    [Fact]
    public void PanButtonsMoveTheCameraAndTheInfoObjectShowsAtItsPlace()
    {
        goright buttons = null;
        SmartBoardGoRight board = null;
        VirtualCameraInfo info = null;
        var camera = Lab.MainCamera(Vector3.zero);
        EngineLoop.Build(() =>
        {
            buttons = Make<goright>();
            buttons.gob = camera.gameObject;
            buttons.panLimit = new Vector2(3f, 0f);
            board = Make<SmartBoardGoRight>();
            board.playerObject = new GameObject("Board");
            info = Make<VirtualCameraInfo>();
            info.MainCamera = camera.gameObject;
            info.GS = Hidden("Info");
        });
        // Ten steps right overshoot panLimit 3 and stop at x = 3; one step left then lands at 2.6,
        // so a step is 0.4.
        for (int i = 0; i < 10; i++) buttons.moveRight();
        Assert.Equal(3f, camera.transform.position.x);
        buttons.moveLeft();
        Assert.Equal(2.6f, camera.transform.position.x, 3);
        // Holding the board button for half a second moves the board object to x = 1, 2 units per
        // second; one more frame runs after release before the read.
        board.OnPointerDown(Pointer());
        EngineLoop.Run(0.5f);
        board.OnPointerUp(Pointer());
        EngineLoop.Step();
        Assert.Equal(1f, board.playerObject.transform.position.x, 3);
        // The info object stays hidden at the camera's current x and is expected to show one frame
        // after the camera moves to x = -0.8358.
        Assert.False(info.GS.activeSelf);
        camera.transform.position = new Vector3(-0.8358f, 0f, 0f);
        EngineLoop.Step();
        Assert.True(info.GS.activeSelf);
    }

    [Fact]
    public void PlayerWalksAlongItsFacingTurnsWithTheMouseAndPitchStopsAt90()
    {
        PlayerM player = null;
        Camera eye = null;
        EngineLoop.Build(() =>
        {
            player = new GameObject("Player").AddComponent<PlayerM>();
            player.controller = player.gameObject.AddComponent<CharacterController>();
            eye = Lab.MainCamera(Vector3.zero);
            eye.transform.SetParent(player.transform, false);
        });
        // One second of forward input moves 12 units along z, so walking speed is 12 units per
        // second.
        Input.SetAxis("Vertical", 1f);
        EngineLoop.Run(1f);
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(12f, player.transform.position.z, 3);
        // After 0.9 s of Mouse X, half a second of walking gives x = 6 = 12 × 0.5, which holds
        // only if the facing has turned to +x.
        Input.SetAxis("Mouse X", 1f);
        EngineLoop.Run(0.9f);
        Input.SetAxis("Mouse X", 0f);
        Input.SetAxis("Vertical", 1f);
        EngineLoop.Run(0.5f);
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(6f, player.transform.position.x, 2);
        // Two seconds of Mouse Y push pitch past its stop; a forward y of 1 means the pitch is
        // held at 90 degrees, and the cursor is expected unlocked.
        Input.SetAxis("Mouse Y", 1f);
        EngineLoop.Run(2f);
        Assert.Equal(1f, eye.transform.forward.y, 3);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void EscapeOpensAndClosesThePausePanelAndExitQuits()
    {
        DemoHandler pause = null;
        EngineLoop.Build(() => { pause = Make<DemoHandler>(); pause.Panel = Hidden("Pause panel"); });
        // The first Escape opens the panel and frees the cursor.
        Hold(KeyCode.Escape, 0.02f);
        Assert.True(pause.Panel.activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // One frame with Escape up separates the two presses; the second press closes the panel
        // and locks the cursor again.
        EngineLoop.Step();
        Hold(KeyCode.Escape, 0.02f);
        Assert.False(pause.Panel.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Quitting is checked through the harness's Application.QuitCalled flag.
        pause.Exit();
        Assert.True(Application.QuitCalled);
    }

    [Fact]
    public void ADoubleClickOpensTheItemsInfoAndItsCanvasASecondLater()
    {
        GameObject item = null;
        ItemInfo info = null;
        EngineLoop.Build(() =>
        {
            item = Lab.Thing("Microscope");
            info = item.AddComponent<ItemInfo>();
            info.VR = Hidden("Info camera");
            info.CV = Hidden("Info canvas");
            // Fields a1 to a12 get colliders of separate parts; all are expected disabled once the
            // info view opens.
            for (int i = 1; i <= 12; i++) Lab.Set(info, "a" + i, Lab.Thing("Part " + i).GetComponent<Collider>());
        });
        EngineLoop.Run(1f);
        EngineLoop.MouseOver(item);
        EngineLoop.Click(item);
        // Two clicks 0.3 s apart do not count as a double click, so the info camera stays off.
        EngineLoop.Run(0.3f);
        EngineLoop.Click(item);
        Assert.False(info.VR.activeSelf);
        // A click three frames after the last one does open the info camera, while the canvas and
        // part colliders stay off.
        EngineLoop.Step(3);
        EngineLoop.Click(item);
        Assert.True(info.VR.activeSelf);
        Assert.False(info.CV.activeSelf || info.a1.enabled || info.a12.enabled);
        // The canvas comes on one second later.
        EngineLoop.Run(1f);
        Assert.True(info.CV.activeSelf);
    }

    [Fact]
    public void AClickOutsideAnOpenPopupClosesItAndCanvasButtonsHideTheirPanels()
    {
        UIOnMouseDownOutside popup = null;
        EngineLoop.Build(() =>
        {
            popup = Make<UIOnMouseDownOutside>();
            popup.targetUI = Ui<Animator>("Popup", new Vector2(100f, 100f)).gameObject;
            popup.anim = popup.targetUI.GetComponent<Animator>();
        });
        // A press outside the popup before Opened is called must not fire anything.
        Press(new Vector2(300f, 300f));
        popup.Opened();
        // After Opened, a press at (120, 80) near the popup at (100, 100) fires no trigger; the
        // next press far outside fires Start exactly once.
        Press(new Vector2(120f, 80f));
        Assert.Empty(popup.anim.Triggers);
        Press(new Vector2(300f, 300f));
        Assert.Equal(new[] { "Start" }, popup.anim.Triggers);

        // The panel scripts run without Build or a frame; each DeAct is called directly.
        var canvas = Make<UICanvas>();
        canvas.gob = new GameObject("Panel");
        canvas.gob2 = new GameObject("Backdrop");
        canvas.DeAct();
        var second = Make<UICanvas1>();
        second.Cv = new GameObject("Canvas");
        second.cam2 = new GameObject("Camera 2");
        second.DeAct();
        var back = Make<UICanvInfoReturn>();
        back.MainCam = Hidden("Main camera");
        back.MenuCanv = Hidden("Menu");
        back.InfoCam = new GameObject("Info camera");
        back.CanvInfo = new GameObject("Info canvas");
        // UICanvInfoReturn swaps back: the hidden main camera and menu come on, and the info
        // camera and canvas go off.
        back.DeAct();
        Assert.False(canvas.gob.activeSelf || canvas.gob2.activeSelf || second.Cv.activeSelf || second.cam2.activeSelf);
        Assert.True(back.MainCam.activeSelf && back.MenuCanv.activeSelf);
        Assert.False(back.InfoCam.activeSelf || back.CanvInfo.activeSelf);
    }

    [Fact]
    public void TheWheelScrollsOverTheViewOrItsLabelsAndTheBottomHidesTheArrow()
    {
        ScrollRect view = null;
        UIScrollOverDifferentUI wheel = null;
        testingshit bottom = null;
        EngineLoop.Build(() =>
        {
            Make<EventSystem>();
            view = Ui<ScrollRect>("Scroll View", new Vector2(100f, 100f));
            wheel = view.gameObject.AddComponent<UIScrollOverDifferentUI>();
            wheel.scrollRect = view;
            // The null entry sits beside a real label at (400, 100); the run is expected to carry
            // on past it.
            wheel.otherUIElements = new List<GameObject> { null, Ui<Image>("Label", new Vector2(400f, 100f)).gameObject };
            bottom = view.gameObject.AddComponent<testingshit>();
            bottom.myScrollRect = view;
            bottom.gob = new GameObject("Scroll arrow");
            // The listener re-checks the arrow each time the scroll position changes.
            view.onValueChanged.AddListener(position => bottom.idkwhatiamdoing());
        });
        // Scrolling with the pointer over neither the view nor a label leaves the position at the
        // top, 1.
        Input.mouseScrollDelta = new Vector2(0f, -1f);
        EngineLoop.Step(2);
        Assert.Equal(1f, view.verticalNormalizedPosition);
        // Three frames over the view move it from 1 to 0.7, 0.1 per frame; since it is not yet at
        // the bottom, the arrow stays shown.
        wheel.OnPointerEnter(Pointer());
        EngineLoop.Step(3);
        wheel.OnPointerExit(Pointer());
        Assert.Equal(0.7f, view.verticalNormalizedPosition, 3);
        Assert.True(bottom.gob.activeSelf);
        // Seven frames over the label carry the scroll the remaining 0.7 to 0, and reaching the
        // bottom hides the arrow.
        Input.mousePosition = new Vector3(400f, 100f);
        EngineLoop.Step(7);
        Assert.Equal(0f, view.verticalNormalizedPosition, 3);
        Assert.False(bottom.gob.activeSelf);
    }

    [Fact]
    public void StepPagesGoNextAndBackAndTheQuizMarksTheChosenAnswer()
    {
        UIstepscontrol pages = null;
        EngineLoop.Build(() =>
        {
            pages = Make<UIstepscontrol>();
            // Five child pages give four gaps, so each page is 0.25 of the scrollbar.
            for (int i = 0; i < 5; i++) new GameObject("Page " + i).transform.SetParent(pages.transform);
            pages.sc = Make<Scrollbar>().gameObject;
        });
        var bar = pages.sc.GetComponent<Scrollbar>();
        EngineLoop.Step();
        pages.next();
        // After a second the bar has moved to page 1, 1/4 = 0.25.
        EngineLoop.Run(1f);
        Assert.Equal(0.25f, bar.value, 3);
        // Four more nexts from page 1 would reach 5; landing on 3 after one prev shows next stops
        // at page 4, and 3/4 = 0.75.
        for (int i = 0; i < 4; i++) pages.next();
        pages.prev();
        EngineLoop.Run(1f);
        Assert.Equal(3, pages.posisi);
        Assert.Equal(0.75f, bar.value, 2);

        var quiz = Make<QuizzClick>();
        quiz.newS = new Sprite();
        quiz.oldS = new Sprite();
        // or1 starts with the new sprite; oldIM must reset it, so that only or carries newS after
        // newIm.
        quiz.or = Make<Image>(); quiz.or1 = Make<Image>(); quiz.or2 = Make<Image>(); quiz.or3 = Make<Image>();
        quiz.or1.sprite = quiz.newS;
        quiz.oldIM();
        quiz.newIm();
        Assert.Same(quiz.newS, quiz.or.sprite);
        Assert.True(quiz.or1.sprite == quiz.oldS && quiz.or2.sprite == quiz.oldS && quiz.or3.sprite == quiz.oldS);
    }

    [Fact]
    public void HintsSlideInPulseUntilStoppedTheArrowBobsAndScalesWithTheZoomAndTheLabelIsCapitalised()
    {
        RectTransform hint = null;
        TutorialOutliner rings = null;
        GuideArrowAnimatorScript arrow = null;
        TMPro.TMP_Text goal = null;
        var camera = Lab.MainCamera(Vector3.zero);
        EngineLoop.Build(() =>
        {
            var tutorial = Make<TutorialManager>();
            tutorial.ControlButtonsHint = hint = Ui<RectTransform>("Hint", Vector2.zero);
            rings = Make<TutorialOutliner>();
            rings.InnerOutline = Ui<RectTransform>("Inner", Vector2.zero);
            rings.MiddleOutline = Ui<RectTransform>("Middle", Vector2.zero);
            rings.OuterOutline = Ui<RectTransform>("Outer", Vector2.zero);
            rings.InnerOutlineImage = rings.InnerOutline.gameObject.AddComponent<Image>();
            rings.MiddleOutlineImage = rings.MiddleOutline.gameObject.AddComponent<Image>();
            rings.OuterOutlineImage = rings.OuterOutline.gameObject.AddComponent<Image>();
            arrow = Make<GuideArrowAnimatorScript>();
            arrow.transform.position = new Vector3(0f, 10f, 0f);
            goal = Make<TMPro.TextMeshProUGUI>("Goal");
            goal.text = "zinc in acid";
            goal.gameObject.AddComponent<UIReachSizeLimits>();
        });
        // At 0.2 s the outer ring is scaled to 1.6 in y and the inner image is half transparent;
        // by 0.4 s the outer image is fully opaque.
        EngineLoop.Run(0.2f);
        Assert.Equal(1.6f, rings.OuterOutline.localScale.y, 3);
        Assert.Equal(0.5f, rings.InnerOutlineImage.color.a, 3);
        EngineLoop.Run(0.2f);
        Assert.Equal(1f, rings.OuterOutlineImage.color.a);
        // After Stop and 0.6 s the rings are back to scale one and the inner image is invisible.
        rings.Stop();
        EngineLoop.Run(0.6f);
        Assert.Equal(0f, rings.InnerOutlineImage.color.a);
        Assert.Equal(Vector3.one, rings.InnerOutline.localScale);
        // At 1.0 s the hint has slid to x = 100, and at 1.5 s it rests at 200.
        Assert.Equal(100f, hint.anchoredPosition.x, 1);
        EngineLoop.Run(0.5f);
        Assert.Equal(200f, hint.anchoredPosition.x);
        // At 1.5 s the arrow is expected 1.5 below its start at y = 10.
        Assert.Equal(8.5f, arrow.transform.position.y, 3);
        // Setting the main camera's field of view to 65 is expected to scale the arrow to 1.5
        // within two frames.
        camera.fieldOfView = 65f;
        EngineLoop.Step(2);
        Assert.Equal(1.5f, arrow.transform.localScale.x, 3);
        // UIReachSizeLimits is expected to capitalise only the first letter of the label.
        Assert.Equal("Zinc in acid", goal.text);
    }

    [Fact]
    public void TheMarkerFollowsTheRopesCentreOfMassAndTheControllerPushesOnlySidewaysOnItsLayers()
    {
        ActorCOMTransform marker = null;
        CharacterController walker = null;
        Rigidbody box = null;
        EngineLoop.Build(() =>
        {
            var solver = new GameObject("Solver").AddComponent<ObiSolver>();
            solver.transform.position = new Vector3(10f, 0f, 0f);
            var rope = new GameObject("Rope").AddComponent<ObiActor>();
            rope.transform.SetParent(solver.transform, false);
            // Equal masses at local y 1 and 3 centre at local (0, 2, 0); with the solver at x = 10
            // and the 0.5 offset, the marker lands at (10, 2.5, 0).
            rope.particlePositions = new[] { new Vector3(0f, 1f, 0f), new Vector3(0f, 3f, 0f) };
            rope.particleMasses = new[] { 1f, 1f };
            marker = Make<ActorCOMTransform>();
            marker.actor = rope;
            marker.offset = new Vector3(0f, 0.5f, 0f);
            walker = Make<CharacterController>("Player");
            var push = walker.gameObject.AddComponent<BasicRigidBodyPush>();
            push.canPush = true;
            // Only layer 8 is pushable, and the crate is put on it.
            push.pushLayers = 1 << 8;
            box = Lab.Thing("Crate", position: new Vector3(1f, 0f, 0f)).AddComponent<Rigidbody>();
            box.gameObject.layer = 8;
        });
        EngineLoop.Step();
        Assert.Equal(new Vector3(10f, 2.5f, 0f), marker.transform.position);
        // A sideways move into the crate is expected to set its velocity to (1.1, 0, 0).
        walker.Move(new Vector3(0.6f, 0f, 0f));
        Assert.Equal(new Vector3(1.1f, 0f, 0f), box.velocity);
        box.velocity = Vector3.zero;
        // The downward move and the move after the crate leaves layer 8 are checked together:
        // between them they must leave no velocity.
        walker.Move(new Vector3(0.1f, -0.5f, 0f));
        box.gameObject.layer = 0;
        walker.Move(new Vector3(0.1f, 0f, 0f));
        Assert.Equal(Vector3.zero, box.velocity);
    }

    [Fact]
    public void ClearPixelsLetClicksThroughTheTrailTakesItsColourAndPlaceAndKeysPlayClips()
    {
        Image button = null;
        TrailAlter trail = null;
        ccc clips = null;
        // Left texel clear, right texel white; stretched across the button, this makes the left
        // half transparent.
        var texture = new Texture2D(2, 1);
        texture.SetPixel(0, 0, Color.clear);
        texture.SetPixel(1, 0, Color.white);
        EngineLoop.Build(() =>
        {
            Make<EventSystem>();
            button = Ui<Image>("Round button", new Vector2(100f, 100f));
            button.sprite = Sprite.Create(texture, new Rect(0f, 0f, 2f, 1f), Vector2.zero);
            button.gameObject.AddComponent<AlphaButtonClickMask>();
            trail = new GameObject("Trail").AddComponent<TrailRenderer>().gameObject.AddComponent<TrailAlter>();
            trail.GetComponent<TrailRenderer>().materials = new[] { new Material((Shader)null) };
            trail.trailColor = Color.red;
            var viewer = Make<TrailViewer>();
            viewer.cart = Make<CinemachineDollyCart>();
            viewer.cart.transform.position = new Vector3(3f, 4f, 5f);
            viewer.sm = Make<ShowcaseManager>();
            viewer.sm.selectedEffect = trail.gameObject;
            clips = Make<ccc>();
            clips.Anim = clips.gameObject.AddComponent<Animation>();
            clips.Anim2 = new GameObject("Car").AddComponent<Animation>();
        });
        EngineLoop.Step();
        var hits = new List<RaycastResult>();
        // A raycast over the clear half at x = 75 finds nothing, one over the opaque half at x =
        // 125 hits the button, and nothing is logged.
        EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = new Vector2(75f, 100f) }, hits);
        Assert.Empty(hits);
        EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = new Vector2(125f, 100f) }, hits);
        Assert.Same(button.gameObject, hits[0].gameObject);
        Assert.Empty(EngineLoop.Logs);

        // After one frame the trail's material carries the chosen red in _BaseColor, and the trail
        // sits at the dolly cart's position.
        Assert.Equal(Color.red, trail.myMat.GetColor("_BaseColor"));
        Assert.Equal(new Vector3(3f, 4f, 5f), trail.transform.position);
        // A frame of Up Arrow plays the named clip on each of the two Animations.
        Hold(KeyCode.UpArrow, 0.02f);
        Assert.Equal("New Animation", clips.Anim.LastPlayed);
        Assert.Equal("CarAnim", clips.Anim2.LastPlayed);

        var caster = Make<CharacterScript>();
        caster.characterAnimator = caster.gameObject.AddComponent<Animator>();
        // CastProjectile plays the hand's animationName on the character's Animator.
        caster.CastProjectile(new CharacterScript.HandInfo { animationName = "CastLeft" });
        Assert.Equal("CastLeft", caster.characterAnimator.CurrentState);
    }
}
