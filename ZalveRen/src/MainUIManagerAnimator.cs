/*
 * Drives the DOTween animations of the main experiment UI: an intro panel, a steps panel, a
 * controls menu, a phone menu, a graphics settings menu, a table, a PDF view with a control button
 * bar, and a reset button. Public Toggle methods read a per-panel closed flag, call the matching
 * Play method, then flip the flag. Play methods activate a canvas before animating, and close
 * animations hide it in a completion callback only if the flag still reads closed. Opening the
 * phone menu closes the controls menu and the reverse, while the settings and PDF views close the
 * steps, controls and phone panels. Start runs the intro; PlayIntoSeqBackward ends it and gives
 * the buttons back their raycasts.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainUIManagerAnimator : MonoBehaviour
{
    //Sequences
    #region Sequences
    Sequence IntroSeq;
    /// <summary>
    /// Built when PlayIntoSeqBackward runs; IntroSeq above is built once, from Start.
    /// </summary>
    Sequence IntroSeqBackward;
    
    /// <summary>
    /// Each open or close assigns a fresh sequence here without stopping the earlier one, so two
    /// can run at once; the close callback therefore checks StepsPanelClosed before hiding the
    /// canvas.
    /// </summary>
    Sequence StepsPanelSeq;
    Sequence ControlsPanelSeq;
    #endregion

    //Settings
    #region Settings
    [Header("Settings")]
    [Range(1,5)]
    public int AimCount;

    //Panels and Buttons ((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((
    [Header("AllControlPanel")]

    public RectTransform ControlButtons;

    public GameObject ControlButtonsOpenCloseArrows;
    public RectTransform ControlButtonsOpenCloseArrowTransform;

    /// <summary>
    /// True while the ControlButtons bar is up at Y -4 with its arrow turned 180 degrees, false
    /// when lowered to Y -30. The bar methods never set it; ToggleControlButtonsPanelUpDown and
    /// PlayClosePDFPanel do.
    /// </summary>
    bool ControlPanelUp = true;
    #endregion

    //Main UIs (((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((
    #region MainUIS
    [Header("MainCanvases")]

    public GameObject BlurrBackGroundCanvas;
    public GameObject AimsCanvas;
    public GameObject StepsCanvas;
    public GameObject PerspectiveButtonsCanvas;
    public GameObject PhoneMenuCanvas;
    public GameObject GraphicsSettingsCanvas;
    public GameObject PDFCanvas;
    public GameObject ResetButtonCanvas;


    //-------------------Buttons
    [Header("Buttons")]

    public Image StepsButton;
    public Image PerspectiveButton;
    public Image PhoneMenuButton;
    public Image TableArrowButton;
    public Image RecordButton;
    #endregion
    //Transforms//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    #region Transforms

    bool StepsPanelClosed = true;
    /// <summary>
    /// With StepsPanelClosed above, each flag is true while its panel is closed or closing. Toggles
    /// flip it just after starting the animation, and the close callbacks read it when the
    /// animation ends.
    /// </summary>
    bool ControlPanelClosed = true;
    bool PhoneMenuPanelClosed = true;
    bool GraphicsSettingsPanelClosed = true;
    bool TablePanelClosed = true;
    bool PDFPanelClosed = true;

    //Blurr BackGround Canvas
    [Header("Blurr BackGround Canvas")]

    public RectTransform BlurryImage;
    /// <summary>
    /// Grows to a Y scale of 850 along with the blur, and shrinks back to 0 on the way out.
    /// </summary>
    public RectTransform RayCastBlocker;

    //Panles Canvas
    [Header("Aims")]
    public RectTransform AimsPanle;
    public RectTransform Indicator;
    public RectTransform Header;
    /// <summary>
    /// Paired by index with Aims; the intro reads both lists up to AimCount, so each needs at least
    /// AimCount entries.
    /// </summary>
    public List<RectTransform> Points;
    public List<RectTransform> Aims;
    public RectTransform Video;
    public RectTransform VideoSliderSection;
    public RectTransform StartButton;

    //Steps Canvas
    [Header("Steps")]
    public RectTransform LeftStepsArrow;
    public RectTransform RightStepsArrow;
    public RectTransform StepsArea;

    //Controls Canvas
    [Header("Controls")]
    public RectTransform ControlMenu;

    //PhoneM Canvas
    [Header("PhoneMenu")]
    public RectTransform PhoneMenu;

    //GraphicsSettings Canvas
    [Header("GraphicsSettingsMenu")]
    public RectTransform GraphicsSettingsMenu;
    /// <summary>
    /// Its ReActivateCanvasGroups runs every time the graphics settings menu opens.
    /// </summary>
    public ResetDefaultSettingsUISettings Temp;

    //Table
    [Header("Table")]
    public RectTransform TableArrow;
    public RectTransform TablePanel;
    public RectTransform TableRecordButtonTransf;
    public RectTransform TableShowResultButtonTransf;
    /// <summary>
    /// False until Show_ShowResultsButton runs; it then moves the result button's open target from
    /// -225 to -250 and its closed target from 17 to -10.
    /// </summary>
    bool TableShowResultButtonOpened;
    public GameObject TableArrowImageOpen;
    public GameObject TableArrowImageClose;

    /// <summary>
    /// Scaled to zero first when the settings menu closes; nothing in this class scales it back up.
    /// </summary>
    public RectTransform MakeSureToSaveSettingsPanel;

    //Reset Button
    [Header("Reset Button")]
    public RectTransform ResetButtonTransf;
    #endregion
    //Events
    #region Events
    [Header("Events")]
    public ExperimentGlowManager GlowManager;
    #endregion

    #region Deavtivate buttons / activate buutons
    /// <summary>
    /// Turning raycastTarget off stops the images from taking clicks while an animation runs. The
    /// table arrow button is touched only when TableArrow is assigned, the record button only when
    /// it is assigned.
    /// </summary>
    void DeactivateButtons()
    {
        StepsButton.raycastTarget = PerspectiveButton.raycastTarget = PhoneMenuButton.raycastTarget = false;

        if (TableArrow != null)
        {
            TableArrowButton.raycastTarget = false;
        }
        if (RecordButton != null)
        {
            RecordButton.raycastTarget = false;
        }
    }
    /// <summary>
    /// Mirror of DeactivateButtons; the settings close callback calls it once the blur has
    /// collapsed.
    /// </summary>
    void ActivateButtons()
    {
        StepsButton.raycastTarget = PerspectiveButton.raycastTarget = PhoneMenuButton.raycastTarget = true;

        if (TableArrow != null)
        {
            TableArrowButton.raycastTarget = true;
        }
        if (RecordButton != null)
        {
            RecordButton.raycastTarget = true;
        }
    }
    #endregion

    #region Intro Seqs
    /// <summary>
    /// Each element is first placed at its hidden start, then a tween to its shown spot is
    /// appended. Appended tweens run one after another and joined ones run with the tween before
    /// them. With AimCount 3 the run lasts 1 + 1 + 0.7 + 0.3 + 0.4 + 3 × (0.3 + 0.5) + 0.3 = 6.1
    /// seconds.
    /// </summary>
    void PlayIntroSeq()
    {

        //// Deactivate Buttons while sequence is playing
        StepsButton.raycastTarget = PerspectiveButton.raycastTarget = PhoneMenuButton.raycastTarget = false;

        // The buttons stay off until the callback of PlayIntroSeqBackward turns them on again.
        if (TableArrow != null)
        {
            TableArrowButton.raycastTarget = false;
        }
        if (RecordButton != null)
        {
            RecordButton.raycastTarget = false;
        }


        BlurrBackGroundCanvas.SetActive(true);
        AimsCanvas.SetActive(true);

        IntroSeq = DOTween.Sequence();

        // Y scale is forced to 0 so the blur grows from nothing, whatever scale it was left at.
        BlurryImage.localScale = new Vector3(BlurryImage.localScale.x , 0, BlurryImage.localScale.z);
        IntroSeq.Append(BlurryImage.DOScaleY(1, 1).SetEase(Ease.Linear));

        RayCastBlocker.localScale = new Vector3(RayCastBlocker.localScale.x, 0, RayCastBlocker.localScale.z);
        // Joined, so the blocker grows in the same first second as the blur.
        IntroSeq.Join(RayCastBlocker.DOScaleY(850, 1).SetEase(Ease.Linear));

        // Width starts at 0 and grows to 1634 while the height stays 588.
        AimsPanle.sizeDelta = new Vector2(0, 588);
        IntroSeq.Append(AimsPanle.DOSizeDelta(new Vector2(1634, AimsPanle.sizeDelta.y), 1).SetEase(Ease.OutSine));

        Video.anchoredPosition3D = new Vector3(Video.anchoredPosition.x, 550, Video.anchoredPosition3D.z);
        IntroSeq.Append(Video.DOAnchorPos3DY(37, 0.7f).SetEase(Ease.OutExpo));

        Indicator.anchoredPosition3D = new Vector3(0 , Indicator.anchoredPosition3D.y , Indicator.anchoredPosition3D.z);
        IntroSeq.Append(Indicator.DOAnchorPos3DX(-30, 0.3f).SetEase(Ease.OutExpo));

        Header.anchoredPosition3D = new Vector3(400, Header.anchoredPosition3D.y, Header.anchoredPosition3D.z);
        IntroSeq.Append(Header.DOAnchorPos3DX(-12, 0.4f).SetEase(Ease.OutExpo));


        // Every point and aim is parked off-panel, so entries past AimCount stay hidden.
        foreach (var x in Points)
        {
            x.anchoredPosition3D = new Vector3(100, x.anchoredPosition3D.y, x.anchoredPosition3D.z);
        }
        foreach (var x in Aims)
        {
            x.anchoredPosition3D = new Vector3(530, x.anchoredPosition3D.y, x.anchoredPosition3D.z);
        }
        // AimCount is limited to 1..5 in the Inspector; a value above either list's count throws
        // when indexing.
        for (int i = 0; i < AimCount; i++)
        {
            var Point = Points[i];
            var Aim = Aims[i];
            IntroSeq.Append(Point.DOAnchorPos3DX(-57 , 0.3f).SetEase(Ease.OutExpo));
            IntroSeq.Append(Aim.DOAnchorPos3DX(-389, 0.5f).SetEase(Ease.OutExpo));
        }

        StartButton.anchoredPosition3D = new Vector3(StartButton.anchoredPosition3D.x, -50, StartButton.anchoredPosition3D.z);
        IntroSeq.Append(StartButton.DOAnchorPos3DY(70, 0.3f).SetEase(Ease.OutExpo));

        IntroSeq.PlayForward();
    }
    /// <summary>
    /// Plays the intro in reverse order with short tweens, starting from the current positions.
    /// With AimCount 3 it lasts 0.1 + 3 × 0.2 + 0.1 + 0.1 + 0.2 + 0.2 + 0.2 = 1.5 seconds.
    /// </summary>
    void PlayIntroSeqBackward()
    {
        IntroSeqBackward = DOTween.Sequence();

        IntroSeqBackward.Append(StartButton.DOAnchorPos3DY(-50, 0.1f).SetEase(Ease.InExpo));

        // Each aim leaves before its point, the reverse of the intro.
        for (int i = 0; i < AimCount; i++) 
        {
            var Point = Points[i];
            var Aim = Aims[i];
            IntroSeqBackward.Append(Aim.DOAnchorPos3DX(530, 0.1f).SetEase(Ease.InExpo));
            IntroSeqBackward.Append(Point.DOAnchorPos3DX(100, 0.1f).SetEase(Ease.InExpo));
        }
        IntroSeqBackward.Append(Header.DOAnchorPos3DX(400, 0.1f).SetEase(Ease.InExpo));
        IntroSeqBackward.Append(Indicator.DOAnchorPos3DX(0, 0.1f).SetEase(Ease.InExpo));
        IntroSeqBackward.Append(Video.DOAnchorPos3DY(550, 0.2f).SetEase(Ease.InExpo));

        IntroSeqBackward.Append(AimsPanle.DOSizeDelta(new Vector2(0, AimsPanle.sizeDelta.y), 0.2f).SetEase(Ease.Linear));

        IntroSeqBackward.Join(RayCastBlocker.DOScaleY(0, 0.2f).SetEase(Ease.Linear));

        // The callback runs only after the blur reaches Y scale 0. It hides both canvases,
        // restores the button raycasts and enables GlowManager when one is assigned.
        IntroSeqBackward.Append(BlurryImage.DOScaleY(0, 0.2f).SetEase(Ease.Linear)).AppendCallback(() => 
        {
            BlurrBackGroundCanvas.SetActive(false);
            AimsCanvas.SetActive(false);

            StepsButton.raycastTarget = PerspectiveButton.raycastTarget = PhoneMenuButton.raycastTarget = true;

            if (TableArrow != null)
            {
                TableArrowButton.raycastTarget = true;
            }
            if (RecordButton != null)
            {
                RecordButton.raycastTarget = true;
            }

            if (GlowManager != null)
            {
                GlowManager.enabled = true;
            }
        });
    }
    #endregion

    #region CanvasPanelToggle
    /// <summary>
    /// The canvas is turned on first so the tweens are seen. Both arrows move together for 0.3
    /// seconds, then the area slides to X 0, for 0.6 seconds in all.
    /// </summary>
    void PlayOpenStepsPanel()
    {
        StepsCanvas.SetActive(true);

        StepsPanelSeq = DOTween.Sequence();

        StepsPanelSeq.Append(RightStepsArrow.DOAnchorPos3DY(44, 0.3f).SetEase(Ease.Linear));
        StepsPanelSeq.Join(LeftStepsArrow.DOAnchorPos3DX(-18, 0.3f).SetEase(Ease.Linear));

        StepsPanelSeq.Append(StepsArea.DOAnchorPos3DX(0, 0.3f).SetEase(Ease.Linear));
    }
    /// <summary>
    /// Reverses the open. The area leaves to X 520 and the arrows return to Y -30 and X 20, the
    /// same spots Start parks them at.
    /// </summary>
    void PlayCloseStepsPanel()
    {
        StepsPanelSeq = DOTween.Sequence();

        StepsPanelSeq.Append(StepsArea.DOAnchorPos3DX(520, 0.3f).SetEase(Ease.Linear));
        StepsPanelSeq.Append(RightStepsArrow.DOAnchorPos3DY(-30, 0.3f).SetEase(Ease.Linear));
        StepsPanelSeq.Join(LeftStepsArrow.DOAnchorPos3DX(20, 0.3f).SetEase(Ease.Linear)).AppendCallback(() =>
        {
            // A panel opened again before this close ended stays shown.
            if (StepsPanelClosed)
            {
                StepsCanvas.SetActive(false);
            }
        });
    }
    /// <summary>
    /// An open phone menu is closed first. The control menu then widens to 210 in 0.2 seconds.
    /// </summary>
    void PlayOpenControlPanelMenu()
    {
        if (PhoneMenuPanelClosed == false)
        {
            // Hiding the canvas at once makes the phone menu vanish instead of shrinking. The flag
            // is set before the close callback fires, so that callback still sees the menu as
            // closed.
            PhoneMenuCanvas.SetActive(false);
            PlayClosePhoneMenu();
            PhoneMenuPanelClosed = true;
        }

        PerspectiveButtonsCanvas.SetActive(true);

        ControlsPanelSeq = DOTween.Sequence();

        ControlsPanelSeq.Append(ControlMenu.DOSizeDelta(new Vector2(210, ControlMenu.sizeDelta.y), 0.2f).SetEase(Ease.Linear));

    }
    /// <summary>
    /// The width shrinks to 0, and the canvas is hidden afterwards only if no reopen came in
    /// between.
    /// </summary>
    void PlayCloseControlPanelMenu()
    {
        ControlsPanelSeq = DOTween.Sequence();


        ControlsPanelSeq.Append(ControlMenu.DOSizeDelta(new Vector2(0, ControlMenu.sizeDelta.y), 0.2f).SetEase(Ease.Linear)).AppendCallback(() =>
        {
            // A panel opened again before this close ended stays shown.
            if (ControlPanelClosed)
            {
                PerspectiveButtonsCanvas.SetActive(false);
            }
        });

    }

    /// <summary>
    /// Mirror of PlayOpenControlPanelMenu. The phone menu grows to 193 × 438 in 0.8 seconds.
    /// </summary>
    void PlayOpenPhoneMenu()
    {
            if (ControlPanelClosed == false)
        {
            PerspectiveButtonsCanvas.SetActive(false);
            PlayCloseControlPanelMenu();
            ControlPanelClosed = true;
        }

        PhoneMenuCanvas.SetActive(true);

        // A local sequence, so nothing outside this method can reach or stop it.
        Sequence s;
        s = DOTween.Sequence();
        s.Append(PhoneMenu.DOSizeDelta(new Vector2(193, 438), 0.8f).SetEase(Ease.OutExpo));
    }
    /// <summary>
    /// Only the height falls to 0; the width stays 193 so the menu folds up.
    /// </summary>
    void PlayClosePhoneMenu()
    {
        Sequence s;
        s = DOTween.Sequence();
        s.Append(PhoneMenu.DOSizeDelta(new Vector2(193, 0), 0.3f).SetEase(Ease.OutSine)).AppendCallback(() => 
        {
            // A panel opened again before this close ended stays shown.
            if (PhoneMenuPanelClosed)
            {
                PhoneMenuCanvas.SetActive(false);
            }
        });
        
    }

    /// <summary>
    /// Unlike the PDF view, this closes the other panels with their animations and leaves their
    /// canvases on until those end. It then turns off the buttons, resets Temp's canvas groups, and
    /// shows the blur before sliding the menu in.
    /// </summary>
    void PlayOpenGraphicsSettingsMenu()
    {

        if (StepsPanelClosed == false) 
        {
            PlayCloseStepsPanel();
            StepsPanelClosed = true;
        }
        if (ControlPanelClosed == false)
        {
            PlayCloseControlPanelMenu();
            ControlPanelClosed = true;
        }
        if (PhoneMenuPanelClosed == false)
        {
            PlayClosePhoneMenu();
            PhoneMenuPanelClosed = true;
        }
        DeactivateButtons();
        Temp.ReActivateCanvasGroups();

        GraphicsSettingsCanvas.SetActive(true);

        Sequence s;
        s = DOTween.Sequence();

        BlurrBackGroundCanvas.SetActive(true);

        // The blur grows from its current Y scale, which the intro exit and the settings close
        // leave at 0.
        s.Append(BlurryImage.DOScaleY(1, 0.5f).SetEase(Ease.Linear));

        RayCastBlocker.localScale = new Vector3(RayCastBlocker.localScale.x, 0, RayCastBlocker.localScale.z);
        // The blocker takes 1 second and the blur 0.5. The next Append starts at the sequence's
        // end, so the menu slides from 1 to 1.7 seconds.
        s.Join(RayCastBlocker.DOScaleY(850, 1).SetEase(Ease.Linear));


        s.Append(GraphicsSettingsMenu.DOLocalMoveY(12, 0.7f).SetEase(Ease.OutExpo));
    }
    /// <summary>
    /// The save prompt shrinks (0.5 s), the menu slides up to local Y 600 (0.7 s), then blur and
    /// blocker collapse together (0.2 s). The callback at 1.4 seconds hides both canvases and
    /// restores the buttons.
    /// </summary>
    void PlayCloseGraphicsSettingsMenu()
    {
        Sequence s;
        s = DOTween.Sequence();

        s.Append(MakeSureToSaveSettingsPanel.DOScale(new Vector3(0,0,0) , 0.5f).SetEase(Ease.OutExpo));

        s.Append(GraphicsSettingsMenu.DOLocalMoveY(600, 0.7f).SetEase(Ease.OutSine));

        s.Append(BlurryImage.DOScaleY(0, 0.2f).SetEase(Ease.Linear));

        s.Join(RayCastBlocker.DOScaleY(0, 0.2f).SetEase(Ease.Linear)).AppendCallback(() =>
        {
            GraphicsSettingsCanvas.SetActive(false);
            BlurrBackGroundCanvas.SetActive(false);

            ActivateButtons(); 
        });
    }

    #region Table And Record Button Toggle
    /// <summary>
    /// The arrow button stops taking clicks for the 0.7 second slide so it can't start a second
    /// tween midway. All four tweens are joined and run in parallel, and the callback swaps the
    /// arrow icons.
    /// </summary>
    public void PlayOpenTable()
    {

        if (TableArrow != null)
{
    TableArrowButton.raycastTarget = false;
}

        Sequence s;
        s = DOTween.Sequence();

        s.Append(TablePanel.DOAnchorPosX(-121.5f, 0.7f).SetEase(Ease.OutExpo));
        s.Join(TableRecordButtonTransf.DOAnchorPosX(-250.9f, 0.7f).SetEase(Ease.OutExpo));
        // For example, -250 once the result button has been shown, otherwise -225.
        s.Join(TableShowResultButtonTransf.DOAnchorPosX(TableShowResultButtonOpened ? -250 : -225, 0.7f).SetEase(Ease.OutExpo));
        s.Join(TableArrow.DOAnchorPosX(-250.9f, 0.7f).SetEase(Ease.OutExpo)).AppendCallback(() =>
        {
            TableArrowImageOpen.SetActive(false);
            TableArrowImageClose.SetActive(true);

            if (TableArrow != null)
            {
                TableArrowButton.raycastTarget = true;
            }
        });
    }
    /// <summary>
    /// Mirror of PlayOpenTable. The panel leaves to X 120.6, the record button and arrow return to
    /// -10, and the result button goes to -10 or 17.
    /// </summary>
    public void PlayCloseTable()
    {
        if (TableArrow != null)
        {
            TableArrowButton.raycastTarget = false;
        }

        Sequence s;
        s = DOTween.Sequence();

        s.Append(TablePanel.DOAnchorPosX(120.6f, 0.7f).SetEase(Ease.OutSine));
        s.Join(TableShowResultButtonTransf.DOAnchorPosX(TableShowResultButtonOpened ? -10 : 17, 0.7f).SetEase(Ease.OutSine));
        s.Join(TableRecordButtonTransf.DOAnchorPosX(-10, 0.7f).SetEase(Ease.OutSine));
        s.Join(TableArrow.DOAnchorPosX(-10, 0.7f).SetEase(Ease.OutSine)).AppendCallback(() =>
        {
            TableArrowImageOpen.SetActive(true);
            TableArrowImageClose.SetActive(false);

            if (TableArrow != null)
            {
                TableArrowButton.raycastTarget = true;
            }
        });
    }
    #endregion

    #region PDF
    /// <summary>
    /// The three canvases are hidden at once, before any close animation, so they vanish rather
    /// than animate out. The flags are still set so later toggles stay in step.
    /// </summary>
    public void PlayOpenPDFPanel()
    {

        #region MakeSureOtherCanvasesClose
        StepsCanvas.SetActive(false);
        PerspectiveButtonsCanvas.SetActive(false);
        PhoneMenuCanvas.SetActive(false);

        if (StepsPanelClosed == false)
        {
            PlayCloseStepsPanel();
            StepsPanelClosed = true;
        }
        if (ControlPanelClosed == false)
        {
            PlayCloseControlPanelMenu();
            ControlPanelClosed = true;
        }
        if (PhoneMenuPanelClosed == false)
        {
            PlayClosePhoneMenu();
            PhoneMenuPanelClosed = true;
        }

        #endregion

        PDFCanvas.SetActive(true);
        ControlButtonsOpenCloseArrows.SetActive(true);

        // ControlPanelUp starts true and PlayClosePDFPanel sets it back to true, so opening the
        // PDF normally lowers the bar.
        ToggleControlButtonsPanelUpDown();
    }
    /// <summary>
    /// Hides the PDF and its arrows, and raises the control bar again if it was left down.
    /// </summary>
    public void PlayClosePDFPanel()
    {
        #region MakeSureOtherCanvasesClose
        StepsCanvas.SetActive(false);
        PerspectiveButtonsCanvas.SetActive(false);
        PhoneMenuCanvas.SetActive(false);

        if (StepsPanelClosed == false)
        {
            PlayCloseStepsPanel();
            StepsPanelClosed = true;
        }
        if (ControlPanelClosed == false)
        {
            PlayCloseControlPanelMenu();
            ControlPanelClosed = true;
        }
        if (PhoneMenuPanelClosed == false)
        {
            PlayClosePhoneMenu();
            PhoneMenuPanelClosed = true;
        }

        #endregion

        PDFCanvas.SetActive(false);
        ControlButtonsOpenCloseArrows.SetActive(false);


        if (ControlPanelUp == false)
        {
            PlayControlPanelButtonsUp();
            ControlPanelUp = true;
        }
    }

    /// <summary>
    /// Raises the bar to Y -4 and turns the arrow to Z 180, both in 0.5 seconds.
    /// </summary>
    public void PlayControlPanelButtonsUp()
{
    Sequence s;
    s = DOTween.Sequence();

    s.Append(ControlButtons.DOAnchorPos3DY(-4,0.5f).SetEase(Ease.OutSine));
    s.Join(ControlButtonsOpenCloseArrowTransform.DOLocalRotate(new Vector3(0,0,180),0.5f).SetEase(Ease.OutExpo));
}

/// <summary>
/// Lowers the bar to Y -30 in 0.7 seconds while the arrow turns back to Z 0 in 0.5.
/// </summary>
public void PlayControlPanelButtonsDown()
{
    Sequence s;
    s = DOTween.Sequence();

    s.Append(ControlButtons.DOAnchorPos3DY(-30, 0.7f).SetEase(Ease.OutExpo));
    s.Join(ControlButtonsOpenCloseArrowTransform.DOLocalRotate(new Vector3(0, 0, 0),0.5f).SetEase(Ease.OutExpo));
}
#endregion

//reset button toggle
public void PlayOpenResetExperimentButton()
    {
        // A lone tween outside any sequence; nothing in this class hides the reset button again.
        ResetButtonCanvas.SetActive(true);

        ResetButtonTransf.DOAnchorPos3DY(15, 0.7f).SetEase(Ease.OutExpo);
    }
    #endregion

    /// <summary>
    /// Slides the video section 670 units left; PlayVideoSectionGoRight returns it to X 0.
    /// </summary>
    public void PlayVideoSectionGoLeft()
    {
        Sequence s;
        s = DOTween.Sequence();
        s.Append(VideoSliderSection.DOAnchorPos3DX(-670, 0.5f).SetEase(Ease.OutSine));
    }

     public void PlayVideoSectionGoRight()
    {
        Sequence s;
        s = DOTween.Sequence();
        s.Append(VideoSliderSection.DOAnchorPos3DX(0, 0.5f).SetEase(Ease.OutSine));
    }

    /// <summary>
    /// The intro starts first; the steps pieces are then parked at their closed spots in the same
    /// frame, so the first ToggleStepsPanel slides them in.
    /// </summary>
    void Start()
    {
        PlayIntroSeq();

        RightStepsArrow.anchoredPosition3D = new Vector3(RightStepsArrow.anchoredPosition3D.x, -30, RightStepsArrow.anchoredPosition3D.z);
        LeftStepsArrow.anchoredPosition3D = new Vector3(20, LeftStepsArrow.anchoredPosition3D.y, LeftStepsArrow.anchoredPosition3D.z);
        StepsArea.anchoredPosition3D = new Vector3(520, StepsArea.anchoredPosition3D.y, StepsArea.anchoredPosition3D.z);
    }

    /////Toggles/////////////////////////////////////////////////////

    public void PlayIntoSeqBackward()
    {
        // Public entry for the private backward intro.
        PlayIntroSeqBackward();
    }

    
    /// <summary>
    /// Does nothing while StepsSwapper.swapping is true, which leaves the flag and panel as they
    /// are.
    /// </summary>
    public void ToggleStepsPanel()
    {
        if (StepsSwapper.swapping) return;

        if (StepsPanelClosed == true)
        {
            PlayOpenStepsPanel();
            StepsPanelClosed = false;
        }
        else
        {
            PlayCloseStepsPanel();
            StepsPanelClosed = true;
        }
    }
    /// <summary>
    /// Opening here also closes the phone menu; see PlayOpenControlPanelMenu.
    /// </summary>
    public void ToggleControlsPanel()
    {
        if (ControlPanelClosed == true)
        {
            PlayOpenControlPanelMenu();
            ControlPanelClosed = false;
        }
        else
        {
            PlayCloseControlPanelMenu();
            ControlPanelClosed = true;
        }
    }
    /// <summary>
    /// Opening here also closes the controls menu; see PlayOpenPhoneMenu.
    /// </summary>
    public void TogglePhoneMenuPanel()
    {
        if (PhoneMenuPanelClosed == true)
        {

            PlayOpenPhoneMenu();
            PhoneMenuPanelClosed = false;
        }
        else
        {
            PlayClosePhoneMenu();
            PhoneMenuPanelClosed = true;
        }

    }
    /// <summary>
    /// Opening here also closes the steps, controls and phone panels and disables the buttons until
    /// the close callback.
    /// </summary>
    public void ToggleGraphicsSettingsPanel()
    {
        if (GraphicsSettingsPanelClosed == true)
        {
            PlayOpenGraphicsSettingsMenu();

            GraphicsSettingsPanelClosed = false;
        }
        else
        {
            PlayCloseGraphicsSettingsMenu();
            GraphicsSettingsPanelClosed = true;
        }
    }
    public void ToggleTablePanel()
    {
        if (TablePanelClosed == true)
        {
            PlayOpenTable();
            TablePanelClosed = false;
        }
        else
        {
            PlayCloseTable();
            TablePanelClosed = true;
        }
    }

    /// <summary>
    /// Open-only form of ToggleTablePanel; an open table is left as it is.
    /// </summary>
    public void OpenTablePanelIfClosed()
    {
        if (TablePanelClosed == true)
        {
            PlayOpenTable();
            TablePanelClosed = false;
        }
    }
    /// <summary>
    /// Opening also lowers the control bar, and closing raises it again.
    /// </summary>
    public void TogglePDFPanel()
    {
        if (PDFPanelClosed == true)
        {

            PlayOpenPDFPanel();
            PDFPanelClosed = false;
        }
        else
        {
            PlayClosePDFPanel();

            PDFPanelClosed = true;
        }
    }

    /// <summary>
    /// Flips ControlPanelUp after starting the matching bar animation.
    /// </summary>
    public void ToggleControlButtonsPanelUpDown()
    {
        if (ControlPanelUp == true)
        {
            PlayControlPanelButtonsDown();
            ControlPanelUp = false;
        }
        else
        {
            PlayControlPanelButtonsUp();
            ControlPanelUp = true;
        }
    }

    /////////////Display reset and show results button/////////////////////////
    public void Show_ShowResultsButton()
    {
        // Picks the X that fits the table's current state: -10 beside a closed table, -250 beside
        // an open one. The flag set below makes later table moves use these same values.
        if (TablePanelClosed == true)
        {
            TableShowResultButtonTransf.DOAnchorPosX(-10f, 0.7f).SetEase(Ease.OutExpo);
        }
        else
        {
            TableShowResultButtonTransf.DOAnchorPosX(-250f, 0.7f).SetEase(Ease.OutExpo);
        }
        TableShowResultButtonOpened = true;
    }
}
