/*
 * Drives a first-person examine mode for scene objects that carry an ExamineObject component. Each
 * frame, Update casts a ray from the mouse through the main camera to find a nearby target and
 * fill in the info panel; the inspect button then opens or closes the inspector. Opening moves the
 * target onto the "Inspect" layer in front of the camera, hides other canvases and switches to an
 * inspector camera over a blurred or tinted backdrop, while a second camera draws only that layer
 * into a RawImage. While open, LateUpdate picks the nearest visible note, places search icons and
 * the note panel over it, and the close coroutine undoes every step in reverse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(ExaminInputManager))]
public class ExamineSystem : MonoBehaviour
{
    /// <summary>
    /// This script manges the entire system of storing and displaying items data
    /// </summary>


    private bool Inspectable;
    /// <summary>
    /// Largest distance, in world units, from the main camera to the ray's hit point at which an
    /// object can still be targeted.
    /// </summary>
    public float InspectRangeDistance = 2;
    public Color TextColor = Color.white;
    public Color DotColorNormal = new Color(0, 0, 0, 0.5f);
    public Color DotColorHighlite = new Color(1f, 0.5f, 0.5f, .5f);
    public float InspectRotationSpeed = 3;
    /// <summary>
    /// Field-of-view limits in degrees for the render camera while zooming: x is the minimum, y the
    /// maximum.
    /// </summary>
    public Vector2 MinMaxZomedDistance = new Vector2(30, 80);
    /// <summary>
    /// Current render-camera field of view. It starts at 60, and the close coroutine puts it back
    /// to 60.
    /// </summary>
    float ZoomValue = 60;
    public float ZoomSpeed = 10;
    /// <summary>
    /// Scene objects switched off while the inspector is open and switched back on when it closes.
    /// Null entries are logged on open and skipped on close.
    /// </summary>
    public GameObject[] DisablingList;
    /// <summary>
    /// Distance in front of the main camera at which the inspected object is placed. OpenInspector
    /// overwrites it on every open, and closing sets it back to 1.
    /// </summary>
    public float DistanceFromCamera = 1f;
    public float TransitionTime = 0.2f;
    bool objectHasNotes = false;
    bool NoteShow = false;
    bool InspectableObj;
    /// <summary>
    /// Passed to the compute shader as "Range" when the High blur setting is used.
    /// </summary>
    [Range(1, 10)]
    public int BlurAmount = 3;
    /// <summary>
    /// When set, the distance is taken from the target's X scale instead of from its ExamineObject.
    /// </summary>
    public bool AutoSelectDistanceFromCamera;
    bool IsOpen;
    bool IsClosing;
    public bool HideMouse = true;


    /// <summary>
    /// Prefab that is instantiated under NoteSearchIcons, one copy per note currently in view.
    /// </summary>
    public GameObject SearchIconInstance;
    //May need to be displayed
    public Sprite KeyboardRotate;
    public Sprite KeyboardZoom;
    public Sprite KeyboardDrop;
    public Sprite KeyboardOpenNote;

    public Sprite ControllerRotate;
    public Sprite ControllerZoom;
    public Sprite ControllerDrop;
    public Sprite ControllerOpenNote;

    private ExaminInputManager ExInput;
    Camera main_camera;
    List<GameObject> CanvasList = new List<GameObject>();
    Camera InspectCameraComp;
    Camera RendererCam;
    /// <summary>
    /// Search icon instances keyed by the name of their note object. Notes whose objects share a
    /// name therefore share one entry.
    /// </summary>
    Dictionary<string, GameObject> IconDic = new Dictionary<string, GameObject>();
    GameObject ResetCamera;
    GameObject BasicInfoPanel, Renderer, ExaminePanel, InspectorCamera, RenderImage, Dialog;
    /// <summary>
    /// Layers of the target's direct children, stored in child order. They are restored by
    /// position, so the child order must stay the same between open and close.
    /// </summary>
    List<int> ChildrenResetLayers = new List<int>();
    Image Dot;
    Text ItemName, Examine, Description, NoteText, DialogText;
    RectTransform CanvasTransform;
    RectTransform NotePanel;
    Transform NoteSearchIcons;
    RawImage BlurBG;
    int notesLayer;
    GameObject TargetObj;
    bool RotateAnimation;
    /// <summary>
    /// Layer the target had before it was moved to "Inspect", restored when the inspector closes.
    /// </summary>
    int ResetLayer;
    /// <summary>
    /// Snapshot of the target's note list, taken when the inspector opens.
    /// </summary>
    NoteStracture[] ExNotes;

    /// <summary>
    /// Starts with a null note object, so the first closest note found always counts as a change.
    /// </summary>
    NoteStracture ClosestObj = new NoteStracture(null, null, false);
    ExamineObject InspectExamin;
    Vector3 InspectResetPosition, ItemInspectPosition;

    public ComputeShader compShader;
    Quaternion InspectResetRotation;

    bool ResetFOV;
    float FOVResetTime = 0.1f;
    int DialogheightOffset = 50;

    Image RotImage, ZooImage, DroImage, OpeImage, ExamineIcon;

    private void OnEnable()
    {
        // Cached here so that UpdateIcons can read the input type. Start calls UpdateIcons after
        // this has run.
        ExInput = GetComponent<ExaminInputManager>();

        // Each Find below relies on these exact child names in the prefab hierarchy. A renamed
        // child yields null and a later exception.
        ExamineCanvas = gameObject.transform.Find("Examine Canvas");

        ExaminePanelTr = ExamineCanvas.Find("ExaminePanel");
        ExaminePanel = ExaminePanelTr.gameObject;
        BasicInfoPanel = ExamineCanvas.transform.Find("BasicInfoPanel").gameObject;
        RotImage = ExaminePanel.transform.Find("SideInfoPanel").Find("Panel1").Find("Image").GetComponent<Image>();
        ZooImage = ExaminePanel.transform.Find("SideInfoPanel").Find("Panel2").Find("Image").GetComponent<Image>();
        DroImage = ExaminePanel.transform.Find("SideInfoPanel").Find("Panel3").Find("Image").GetComponent<Image>();
        OpeImage = ExaminePanel.transform.Find("SideInfoPanel").Find("Panel4").Find("Image").GetComponent<Image>();
        ExamineIcon = BasicInfoPanel.transform.Find("PanelB").Find("ExamineIcon").GetComponent<Image>();
    }
    // Use this for initialization
    void Start()
    {
        //First make sure the two required layer are there
        if (LayerMask.NameToLayer("Inspect") == -1)
        {
            if (LayerMask.NameToLayer("Notes") == -1)
            {
                Debug.LogError("Layers are missing : <<Inspect>> , <<Notes>>");
            }
            else
            {
                Debug.LogError("Layers are missing : <<Inspect>>");
            }
        }
        else if (LayerMask.NameToLayer("Notes") == -1)
        {
            Debug.LogError("Layers are missing : <<Notes>>");
        }

        //Referencing
        Dot = ExamineCanvas.transform.Find("Dot").GetComponent<Image>();
        ItemName = BasicInfoPanel.transform.Find("PanelU").Find("ItemName").GetComponent<Text>();
        Examine = BasicInfoPanel.transform.Find("PanelB").Find("Examine").GetComponent<Text>();

        Description = ExaminePanelTr.Find("DescriptionText").GetComponent<Text>();
        CanvasTransform = ExaminePanelTr.GetComponent<RectTransform>();
        NotePanel = ExaminePanelTr.Find("NotePanel").GetComponent<RectTransform>();
        NoteText = NotePanel.transform.Find("NoteText").GetComponent<Text>();
        NoteSearchIcons = ExaminePanelTr.Find("NoteSearchIcons");

        Renderer = ExaminePanelTr.Find("RendererCamera").gameObject;
        RenderImage = ExaminePanelTr.Find("RawImage").gameObject;
        InspectorCamera = ExaminePanelTr.Find("InspectorCamera").gameObject;
        Dialog = ExaminePanelTr.Find("DialogPanel").gameObject;
        DialogText = Dialog.transform.Find("Dialog").GetComponent<Text>();

        main_camera = Camera.main;

        // Captures every Canvas that exists when Start runs. Canvases created later are not
        // switched off during inspection.
        Canvas[] temp = FindObjectsOfType<Canvas>();

        BlurBG = ExaminePanelTr.Find("BlurBG").GetComponent<RawImage>();

        NotesCanvas = transform.Find("Notes Canvas").gameObject;
        NotesSection = NotesCanvas.transform.Find("Notes Section").GetComponent<RectTransform>();

        foreach (Canvas t in temp)
        {
            // The examine canvas itself is excluded so that it stays visible while the other
            // canvases are hidden.
            if (!(t.gameObject.name == "Examine Canvas"))
            {
                CanvasList.Add(t.gameObject);
            }
        }

        Examine.color = TextColor;
        ItemName.color = TextColor;
        ExamineIcon.color = TextColor;

        UpdateIcons();

        // The inspector camera sees every layer except "Inspect", and the renderer camera sees
        // only "Inspect". The inspected object is therefore drawn solely by the renderer camera
        // into its texture, on top of the backdrop.
        int invert = ~LayerMask.GetMask("Inspect");
        InspectorCamera.GetComponent<Camera>().cullingMask = invert;
        RendererCam = Renderer.GetComponent<Camera>();
        RendererCam.cullingMask = LayerMask.GetMask("Inspect");

        notesLayer = LayerMask.NameToLayer("Notes");

        InspectCameraComp = InspectorCamera.GetComponent<Camera>();
    }

    /// <summary>
    /// Sets the control hint sprites to match the current input type. It is public so that it can
    /// be called again when the input type changes. The examine prompt reuses the drop sprite.
    /// </summary>
    public void UpdateIcons()
    {
        if (ExInput.Type == ExaminInputManager.InputType.KeyboardAndMouse)
        {
            RotImage.sprite = KeyboardRotate;
            ZooImage.sprite = KeyboardZoom;
            DroImage.sprite = KeyboardDrop;
            OpeImage.sprite = KeyboardOpenNote;
            ExamineIcon.sprite = KeyboardDrop;

            return;
        }
        RotImage.sprite = ControllerRotate;
        ZooImage.sprite = ControllerZoom;
        DroImage.sprite = ControllerDrop;
        OpeImage.sprite = ControllerOpenNote;
        ExamineIcon.sprite = ControllerDrop;
    }

    // Update is called once per frame
    void Update()
    {
        // While closed, the ray from the mouse position decides the target. While open, the target
        // is kept and the info panel is hidden every frame.
        if (!IsOpen)
        {
            RaycastHit hit;
            Ray mouseray = main_camera.ScreenPointToRay(Input.mousePosition);
            // Check hit distance so that player can't inspect from long distance
            if (Physics.Raycast(mouseray, out hit))
            {
                // Distance is measured to the hit point, not to the object's origin. With the
                // default of 2, a hit 2.5 units away clears the target.
                if (Vector3.Distance(main_camera.transform.position, hit.point) < InspectRangeDistance)
                {
                    if (hit.transform.gameObject.GetComponent<ExamineObject>())
                    {
                        LookingAtObject(hit.transform.gameObject.GetComponent<ExamineObject>());
                    }
                    else
                    {
                        NotLookingAtObject();
                    }
                }
                else
                {
                    NotLookingAtObject();
                }
            }
            else
            {
                NotLookingAtObject();
            }
        }
        else
        {
            NotLookingAtObject();
        }

        // A single press either opens or closes the inspector, depending on IsOpen. Opening also
        // requires that a valid ExamineObject was targeted this frame. A press while closing is ignored.
        if (ExInput.InspectButton && !IsOpen && InspectableObj)
        {
            OpenInspector();
        }
        else if (ExInput.InspectButton && IsOpen && !IsClosing)
        {
            StartCoroutine(CloseInspector());
        }

        //Rotate if open
        if (IsOpen)
        {
            // Horizontal input spins the object around world up, and vertical input tilts it
            // around the inspector camera's right axis. The motion therefore follows the view, not
            // the object's own axes.
            TargetObj.transform.Rotate(Vector3.up, -ExInput.XRotationAxis * InspectRotationSpeed, Space.World);
            TargetObj.transform.Rotate(InspectorCamera.transform.right, ExInput.YRotationAxis * InspectRotationSpeed, Space.World);

            if (ExInput.Zoom != 0)
            {
                // For example, at 60 degrees a zoom input of 0.5 with ZoomSpeed 10 gives 55, and
                // the result is then clamped to the 30–80 range.
                ZoomValue -= ExInput.Zoom * ZoomSpeed;
                ZoomValue = Mathf.Clamp(ZoomValue, MinMaxZomedDistance.x, MinMaxZomedDistance.y);

                RendererCam.fieldOfView = ZoomValue;
            }
        }
    }

    /// <summary>
    /// Runs after Update, so the icons and the note panel are placed using this frame's rotation of
    /// the object and the state of the inspector.
    /// </summary>
    private void LateUpdate()
    {
        if (objectHasNotes && IsOpen)
        {
            // GetClosestObj also creates or removes search icons for each note as a side effect.
            NoteStracture Closest = GetClosestObj();

            //If closest note changed
            if (ClosestObj.NoteObject != Closest.NoteObject)
            {
                if (Closest.NoteObject != null)
                {
                    if (ClosestObj.NoteObject != null)
                    {
                        // The nearest note's icon grows to 35×35, and the previous one shrinks
                        // back to 20×20.
                        if (Closest.NoteObject.name != ClosestObj.NoteObject.name)
                        {
                            if (IconDic.TryGetValue(Closest.NoteObject.name, out GameObject Value))
                            {
                                Value.GetComponent<RectTransform>().sizeDelta = new Vector2(35f, 35f);
                            }
                            if (IconDic.TryGetValue(ClosestObj.NoteObject.name, out Value))
                            {
                                Value.GetComponent<RectTransform>().sizeDelta = new Vector2(20f, 20f);
                            }
                        }
                    }
                    else
                    {
                        IconDic.TryGetValue(Closest.NoteObject.name, out GameObject Value);
                        Value.GetComponent<RectTransform>().sizeDelta = new Vector2(35f, 35f);
                    }

                }

                // Switching to a different nearest note closes any open note, so a panel never
                // shows text for a note that is not the nearest.
                ClosestObj = Closest;

                if (NoteShow)
                {
                    NoteShow = false;
                    ToggleNote(false);
                }
            }

            // The same button shows the nearest note's text, or hides the text that is showing.
            if (ExInput.ShowNoteButton && !NoteShow && Closest.NoteObject != null)
            {

                ToggleNote(true);

                NoteShow = true;
            }
            else if (ExInput.ShowNoteButton && NoteShow)
            {
                NoteShow = false;
                ToggleNote(false);
            }

            if (NoteShow && Closest.NoteObject != null)
            {
                // Keeps the note panel pinned over the note object's projected position as the
                // object rotates.
                NotePanel.gameObject.transform.localPosition = GetScreenPosition(ClosestObj.NoteObject.transform.position);
            }

        }
    }

    /// <summary>
    /// Fills the info panel with the target's name and highlights the dot. It also stores the
    /// target that OpenInspector will use.
    /// </summary>
    void LookingAtObject(ExamineObject target)
    {
        // The target is latched on the first frame it is looked at, and again whenever the cursor
        // moves straight from one ExamineObject to another without a miss in between.
        if (!Inspectable || InspectExamin != target)
        {
            Inspectable = true;
            InspectExamin = target;
            Dot.color = DotColorHighlite;

            ItemName.text = target.DisplaName;
            BasicInfoPanel.SetActive(true);
            TargetObj = target.gameObject;

            InspectableObj = true;
        }
    }

    /// <summary>
    /// Clears the target flags and hides the info panel. The check on Inspectable makes repeated
    /// calls while nothing is targeted do no work.
    /// </summary>
    void NotLookingAtObject()
    {
        if (Inspectable)
        {
            Inspectable = false;
            Dot.color = DotColorNormal;

            BasicInfoPanel.SetActive(false);

            InspectableObj = false;
        }
    }


    /// <summary>
    /// Builds the open state step by step. Related objects are reparented first, so that their
    /// layers are stored and switched along with the other children. CloseInspector reverses each
    /// step.
    /// </summary>
    void OpenInspector()
    {

        //Other options
        if (AutoSelectDistanceFromCamera)
        {
            // Distance grows with the object's X scale. A scale of 0.6 gives 0.6 / 0.3 = 2 units
            // in front of the camera.
            DistanceFromCamera = (TargetObj.transform.localScale.x / 0.3f);
        }
        else
        {
            DistanceFromCamera = TargetObj.GetComponent<ExamineObject>().DistanceFromCamera;
        }

        //Reset any rotation values
        ExInput.XRotationAxis = 0;
        ExInput.YRotationAxis = 0;

        ResetLayer = TargetObj.layer;

        //Also need to add the children because inspect is not by default checking children
        if (TargetObj.GetComponent<ExamineObject>())
        {
            foreach (GameObject g in TargetObj.GetComponent<ExamineObject>().RelatedGameObjects)
            {
                g.transform.SetParent(TargetObj.transform);
            }
        }

        //You have to do this because when the code is reading the children it will also take the Inspect Layer then go to the default layer
        //This code will store the childrens layer before changing them to inspect
        foreach (Transform T in TargetObj.transform)
        {
            ChildrenResetLayers.Add(T.gameObject.layer);
        }

        TargetObj.layer = LayerMask.NameToLayer("Inspect");

        if (TargetObj.GetComponent<MouseTarget2D>())
        {
            // The target and its direct children have these components switched off while
            // inspected and switched back on when the inspector closes.
            TargetObj.GetComponent<MouseTarget2D>().enabled = false;
        }
        if (TargetObj.GetComponent<TooltipObject>())
        {
            TargetObj.GetComponent<TooltipObject>().enabled = false;
        }

        foreach (Transform T in TargetObj.transform)
        {
            T.gameObject.layer = LayerMask.NameToLayer("Inspect");
            if (T.gameObject.GetComponent<MouseTarget2D>())
            {
                T.gameObject.GetComponent<MouseTarget2D>().enabled = false;
            }
            if (T.gameObject.GetComponent<TooltipObject>())
            {
                T.gameObject.GetComponent<TooltipObject>().enabled = false;
            }
        }

        // Hides the other canvases and sets up the render camera before the main camera is swapped
        // out. ToggleActiveCamera then captures the backdrop from the inspector camera.
        ToggleExixtingCanvas(false);
        ToggleRenderCamera(true);
        ToggleActiveCamera(true);

        foreach (GameObject go in DisablingList)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
            else
            {
                Debug.LogError("Null Object Found On Disable Object List!!!");
            }

        }

        Description.text = InspectExamin.Desciption;

        ExaminePanel.SetActive(true);

        // The target's position and rotation are stored here, before it moves, so that closing can
        // return it to the same place.
        ToggleInspectedItem(true, TargetObj);

        if (InspectExamin.ShowDialog)
        {
            ToggleDialog(true);
        }

        // The cursor is unlocked only for keyboard and mouse, so the mouse is free to rotate and
        // zoom.
        if (ExInput.Type == ExaminInputManager.InputType.KeyboardAndMouse)
        {
            Cursor.lockState = CursorLockMode.None;
        }

        if (InspectExamin.Notes.Count != 0)
        {
            objectHasNotes = true;
        }

        // The notes are copied into an array here. Notes added to the list later are not seen
        // until the inspector is opened again.
        ExNotes = InspectExamin.Notes.ToArray();

        //Bring up note list
        if (TargetObj.GetComponent<ExamineObject>().NoteUI != null)
        {
            //Open Note Inventory
            TargetObj.GetComponent<ExamineObject>().NoteUI.SetActive(true);
            NotesCanvas.SetActive(true);
            // Slides the notes section to x = -620 over half a second. CloseInspector slides it
            // back to x = 10 and deactivates it when the tween ends.
            DOTween.Sequence().Append(NotesSection.DOAnchorPos3DX(-620, 0.5f).SetEase(Ease.OutExpo));
        }

        IsOpen = true;     
        
    }


    /// <summary>
    /// A coroutine, because the FOV reset and the return animation must finish before the cameras,
    /// layers and parents are restored. IsClosing blocks a second close while this runs.
    /// </summary>
    IEnumerator CloseInspector()
    {
        IsClosing = true;

        //Close Note Inventory
        if (TargetObj.GetComponent<ExamineObject>().NoteUI != null)
        {
            DOTween.Sequence().Append(NotesSection.DOAnchorPos3DX(10, 0.7f).SetEase(Ease.OutExpo)).AppendCallback(() =>
            {
                NotesCanvas.SetActive(false);
                TargetObj.GetComponent<ExamineObject>().NoteUI.SetActive(false);
            });
        }

        //Reset Note fade screen
        if (NoteShow)
        {
            NotePanel.gameObject.SetActive(false);
            NoteShow = false;
        }

        objectHasNotes = false;

        // Destroy is deferred to the end of the frame, so indexing through the children while
        // destroying them still visits each one.
        for (int i = 0; i < NoteSearchIcons.childCount; i++)
        {
            Destroy(NoteSearchIcons.GetChild(i).gameObject);
        }

        IconDic.Clear();

        foreach (NoteStracture str in ExNotes)
        {
            str.ShowIcon = false;
        }

        ResetFOV = true;

        // Closing first eases the zoom back to 60 degrees over FOVResetTime, then animates the
        // object home.
        StartCoroutine(ReserRendererFOV());
        yield return new WaitUntil(() => !ResetFOV);

        // Raised before the return animation starts, so the wait below holds until RotateObject
        // clears the flag on its last step.
        RotateAnimation = true;

        ToggleInspectedItem(false, TargetObj);

        yield return new WaitUntil(() => !RotateAnimation);


        ExaminePanel.SetActive(false);

        foreach (GameObject go in DisablingList)
        {
            if (go != null)
            {
                go.SetActive(true);
            }
        }

        // The cameras and canvases are restored only after the object is back in place, so the
        // return move is still seen through the inspector view.
        ToggleActiveCamera(false);
        ToggleRenderCamera(false);
        ToggleExixtingCanvas(true);
        ToggleDialog(false);

        if (ExInput.Type == ExaminInputManager.InputType.KeyboardAndMouse && HideMouse)
        {
            Cursor.lockState = CursorLockMode.Locked;
        }

        // The layers are restored in the same child order in which OpenInspector recorded them,
        // one stored layer per direct child.
        TargetObj.layer = ResetLayer;

        if (TargetObj.GetComponent<MouseTarget2D>())
        {
            TargetObj.GetComponent<MouseTarget2D>().enabled = true;
        }
        if (TargetObj.GetComponent<TooltipObject>())
        {
            TargetObj.GetComponent<TooltipObject>().enabled = true;
        }

        int i2 = 0;
        foreach (Transform T in TargetObj.transform)
        {
            T.gameObject.layer = ChildrenResetLayers[i2++];
            if (T.gameObject.GetComponent<MouseTarget2D>())
            {
                T.gameObject.GetComponent<MouseTarget2D>().enabled = true;
            }
            if (T.gameObject.GetComponent<TooltipObject>())
            {
                T.gameObject.GetComponent<TooltipObject>().enabled = true;
            }
        }

        if (TargetObj.GetComponent<ExamineObject>())
        {
            // Related objects are detached only after the layer restore loop, so the number of
            // children still matches the stored list while that loop runs.
            foreach (GameObject g in TargetObj.GetComponent<ExamineObject>().RelatedGameObjects)
            {
                g.transform.SetParent(null);
            }
        }

        ChildrenResetLayers.Clear();

        // Puts back the default distance. IsOpen is cleared last, which keeps Update rotating the
        // object and blocks reopening until cleanup is done.
        DistanceFromCamera = 1f;
        IsOpen = false;
        IsClosing = false;

    }

    // Using this to take a screenshot of the info panel that would jsut be used to turn the screen grey
    Texture2D CaptureScreen(RenderTexture rt)
    {
        InspectCameraComp.targetTexture = rt;
        InspectCameraComp.Render();

        Texture2D t = RenderTo2D(rt);

        //Reset after screenshot
        InspectCameraComp.targetTexture = null;
        RenderTexture.active = null;

        return t;
    }
    /// <summary>
    /// Copies the whole area of the texture into an RGB24 texture with no mipmaps, so any alpha is
    /// dropped. The caller owns the returned texture.
    /// </summary>
    Texture2D RenderTo2D(RenderTexture rt)
    {
        Texture2D t = new Texture2D(rt.width, rt.height, TextureFormat.RGB24, false);
        RenderTexture.active = rt;
        t.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
        t.Apply();
        return t;
    }
    IEnumerator Scr()
    {
        yield return new WaitForEndOfFrame();
    }

    void ToggleBlur(bool toggle)
    {
        // High blurs a capture of the current view with the compute shader; Low and Off only set a
        // tint color on the backdrop.
        switch (_BlurType)
        {
            case BlurType.High:
                if (toggle)
                {
                    int width = Screen.width;
                    int height = Screen.height;

                    // Random write access is enabled because the shader writes its "Result"
                    // straight into this texture, which then serves as the backdrop.
                    RenderTexture rt = new RenderTexture(width, height, 24);
                    rt.enableRandomWrite = true;
                    rt.Create();
                    Texture2D t = CaptureScreen(rt);
                    compShader.SetTexture(0, "Text", t);
                    compShader.SetTexture(0, "Result", rt);
                    compShader.SetInt("Range", BlurAmount);
                    // Each thread group covers 8×8 pixels. A 1920×1080 view needs 240×135 groups,
                    // and the division rounds up, so partial edge tiles still get a group.
                    var threadGroupsX = Mathf.CeilToInt(Mathf.RoundToInt(InspectCameraComp.pixelWidth) / 8f);
                    var threadGroupsY = Mathf.CeilToInt(Mathf.RoundToInt(InspectCameraComp.pixelHeight) / 8f);
                    compShader.Dispatch(0, threadGroupsX, threadGroupsY, 1);
                    // The capture is only the shader's input, so it is freed once dispatched.
                    Destroy(t);

                    BlurBG.texture = rt;
                    // The grey tint darkens the blurred capture to half brightness.
                    BlurBG.color = new Color(.5f, .5f, .5f, 1);
                }
                else
                {
                    // Only the High setting clears anything on close, freeing the blurred
                    // texture. The Low and Off settings leave their tint in place.
                    Destroy(BlurBG.texture);
                    BlurBG.texture = null;
                }
                break;
            case BlurType.Low:
                if (toggle)
                {
                    BlurBG.color = new Color(.1f, .1f, .1f, .8f);
                    break;
                }
                break;
            case BlurType.Off:
                if (toggle)
                {
                    BlurBG.color = new Color(.0f, .0f, .0f, .0f);
                }
                break;
        }
    }

    /// <summary>
    /// Remembers the active main camera and puts the inspector camera at its pose before switching
    /// it off. The backdrop therefore matches the view the player had, and closing can switch the
    /// same camera back on.
    /// </summary>
    void ToggleActiveCamera(bool toggle)
    {
        if (toggle)
        {
            ResetCamera = Camera.main.gameObject;
            InspectorCamera.transform.position = ResetCamera.transform.position;
            InspectorCamera.transform.rotation = ResetCamera.transform.rotation;
            InspectorCamera.SetActive(true);
            ResetCamera.SetActive(false);
            // The blur capture runs after the inspector camera has taken the main camera's pose,
            // so the backdrop lines up with the scene.
            ToggleBlur(true);
        }
        else
        {
            ResetCamera.SetActive(true);
            InspectorCamera.SetActive(false);
            ToggleBlur(false);
        }
    }

    public BlurType _BlurType = BlurType.High;
    public enum BlurType
    {
        High,
        Low,
        Off
    }

    /// <summary>
    /// Opening only moves the object, and the player rotates it freely. Closing moves it back and
    /// also restores its stored rotation.
    /// </summary>
    void ToggleInspectedItem(bool toggle, GameObject g)
    {
        if (toggle)
        {
            InspectResetPosition = g.transform.position;
            InspectResetRotation = g.transform.rotation;
            // The point lies along the main camera's forward direction. With DistanceFromCamera 1,
            // the object ends one unit straight ahead.
            ItemInspectPosition = main_camera.transform.position + (main_camera.transform.forward) * DistanceFromCamera;

            StartCoroutine(MoveObject(g, g.transform.position, ItemInspectPosition, TransitionTime));
        }
        else
        {
            StartCoroutine(MoveObject(g, g.transform.position, InspectResetPosition, TransitionTime));
            StartCoroutine(RotateObject(g, g.transform.rotation, InspectResetRotation, TransitionTime));
        }
    }
    /// <summary>
    /// Linear move by elapsed time. With overTime 0.2, after 0.1 seconds the object is halfway. The
    /// final assignment snaps it to the exact target even when the last frame overshoots.
    /// </summary>
    IEnumerator MoveObject(GameObject g, Vector3 source, Vector3 target, float overTime)
    {
        float startTime = Time.time;

        while (Time.time < startTime + overTime)
        {
            g.transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
            yield return null;
        }

        g.transform.position = target;
    }
    /// <summary>
    /// Same timing as MoveObject, but it also raises and clears RotateAnimation, which
    /// CloseInspector waits on.
    /// </summary>
    IEnumerator RotateObject(GameObject g, Quaternion source, Quaternion target, float overTime)
    {
        RotateAnimation = true;
        float startTime = Time.time;

        while (Time.time < startTime + overTime)
        {
            g.transform.rotation = Quaternion.Lerp(source, target, (Time.time - startTime) / overTime);
            yield return null;
        }

        g.transform.rotation = target;

        RotateAnimation = false;
    }

    void ToggleRenderCamera(bool toggle)
    {
        if (toggle)
        {
            Renderer.transform.position = main_camera.transform.position;
            Renderer.transform.rotation = main_camera.transform.rotation;
            // A screen-sized target for the renderer camera, shown through the RawImage so that
            // the inspected object appears over the backdrop.
            RenderTexture rt = new RenderTexture(Screen.width, Screen.height, -1, RenderTextureFormat.Default, RenderTextureReadWrite.Default);

            RendererCam.targetTexture = rt;
            Renderer.SetActive(true);

            RenderImage.GetComponent<RawImage>().texture = rt;
            RenderImage.SetActive(true);
        }
        else
        {
            Renderer.SetActive(false);
            RenderImage.SetActive(false);
            // The target made on open is freed on close.
            Destroy(RendererCam.targetTexture);
        }
    }

    void ToggleExixtingCanvas(bool toggle)
    {
        foreach (GameObject g in CanvasList)
        {
            g.SetActive(toggle);
        }
    }

    /// <summary>
    /// Each step lerps from the FOV the camera has now, not from the start value, so it closes in
    /// faster than a straight line would. It ends exactly at 60 and syncs ZoomValue, so the next
    /// open starts unzoomed.
    /// </summary>
    IEnumerator ReserRendererFOV()
    {
        ResetFOV = true;
        float startTime = Time.time;

        while (Time.time < startTime + FOVResetTime)
        {
            RendererCam.fieldOfView = Mathf.Lerp(RendererCam.fieldOfView, 60, (Time.time - startTime) / FOVResetTime);
            yield return null;
        }

        RendererCam.fieldOfView = 60;
        ZoomValue = 60;
        ResetFOV = false;
    }

    void ToggleDialog(bool toggle)
    {
        if (toggle)
        {
            DialogText.text = InspectExamin.DialogText;
            Dialog.SetActive(true);
            // Forces a layout pass, so that preferredHeight reflects the new text. For a 120-pixel
            // text height the panel becomes 300 × 170.
            Canvas.ForceUpdateCanvases();
            Dialog.GetComponent<RectTransform>().sizeDelta = new Vector2(300, DialogText.preferredHeight + DialogheightOffset);
        }
        else
        {
            Dialog.SetActive(false);
        }
    }

    /// <summary>
    /// Projects a world point through the inspector camera and converts it into local coordinates
    /// of the examine panel. A null camera is passed for the canvas conversion, and the Vector2
    /// result becomes a Vector3 with z = 0.
    /// </summary>
    Vector3 GetScreenPosition(Vector3 pos)
    {
        Vector2 screenPosition = InspectCameraComp.WorldToScreenPoint(pos);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(CanvasTransform, screenPosition, null, out Vector2 OutPut);

        return OutPut;
    }

    void ToggleNote(bool toggle)
    {
        if (toggle)
        {
            NoteText.text = ClosestObj.NoteText;
            Canvas.ForceUpdateCanvases();
            // The panel is 200 wide and 14 units taller than the laid-out text, so it stretches to
            // fit the note.
            NotePanel.sizeDelta = new Vector2(200, NoteText.preferredHeight + 14);

            NotePanel.gameObject.SetActive(true);
        }
        else
        {
            NotePanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the in-view note nearest to the inspector camera, or an entry with a null note
    /// object when none is visible. When two distances are equal, the earlier note in the list
    /// wins.
    /// </summary>
    NoteStracture GetClosestObj()
    {
        float Distance = 0;
        NoteStracture ClosestNote = new NoteStracture(null, null, false);


        foreach (NoteStracture n in ExNotes)
        {
            if (NoteOnView(n.NoteObject))
            {
                // Icons are shown only while no note text is open. Opening a note removes the
                // icons of the visible notes.
                if (!NoteShow)
                {
                    DisplaySearchIcon(true, n);
                }
                else
                {
                    DisplaySearchIcon(false, n);
                }

                float Dis = Vector3.Distance(n.NoteObject.transform.position, InspectorCamera.transform.position);
                if (ClosestNote.NoteObject == null || Dis < Distance)
                {
                    Distance = Dis;
                    ClosestNote = n;
                }
            }
            else
            {
                // When the nearest note leaves view, its open text is closed at once.
                if (ClosestObj.NoteObject == n.NoteObject)
                {
                    NoteShow = false;
                    ToggleNote(false);
                }

                DisplaySearchIcon(false, n);
            }
        }

        return ClosestNote;
    }

    /// <summary>
    /// Creates an icon on first sight of a note and repositions it on each later call. Removal
    /// happens only for notes that currently have their ShowIcon flag set.
    /// </summary>
    void DisplaySearchIcon(bool enabled, NoteStracture str)
    {
        if (enabled)
        {
            if (!IconDic.TryGetValue(str.NoteObject.name, out GameObject Value))
            {
                str.ShowIcon = true;

                Value = Instantiate(SearchIconInstance, Vector3.zero, Quaternion.identity, NoteSearchIcons);
                Value.name = str.NoteObject.name;

                IconDic.Add(Value.name, Value);
            }
            if (Value != null)
            {
                Value.transform.localPosition = GetScreenPosition(str.NoteObject.transform.position);
            }
        }
        else if (str.ShowIcon)
        {
            str.ShowIcon = false;

            IconDic.TryGetValue(str.NoteObject.name, out GameObject Value);
            IconDic.Remove(Value.name);
            Destroy(Value);
        }
    }

    /// <summary>
    /// Casts from the inspector camera toward the note. The note counts as visible when the first
    /// thing hit is not on the "Inspect" layer, so the inspected object itself hides notes on its
    /// far side.
    /// </summary>
    bool NoteOnView(GameObject g)
    {
        Ray ray = new Ray(InspectorCamera.transform.position, g.transform.position - InspectorCamera.transform.position);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.gameObject.layer != LayerMask.NameToLayer("Inspect"))
            {
                return true;
            }
        }

        return false;
    }

    //UI Elements
    Transform ExamineCanvas, ExaminePanelTr;
    public RectTransform NotesSection;
    public GameObject NotesCanvas;
}
