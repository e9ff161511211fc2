/*
 * Runs the scene's animated UI with DOTween. On start, an intro sequence grows a blurred backdrop
 * and slides in the aims panel. Public toggle methods then open and close the steps, controls,
 * phone menu, graphics settings, table and PDF panels, building a new sequence on each call. Each
 * panel has a closed flag that its toggle flips right after starting the matching Play method, and
 * the steps, controls and phone-menu close callbacks read that flag to decide whether to hide the
 * canvas. Opening an overlay first closes panels that conflict with it, and the intro and graphics
 * settings switch off raycasts on the main buttons until their closing callback restores them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MainUIManagerEnglish : MonoBehaviour
{
    /// <summary>
    /// These hold only the most recent sequence of each kind, because every Play call replaces the
    /// reference with a fresh DOTween.Sequence.
    /// </summary>
    Sequence IntroSeq;
    Sequence IntroSeqBackward;
    Sequence StepsPanelSeq;
    Sequence ControlsPanelSeq;

    

    /// <summary>
    /// The intro and backward loops read Points[i] and Aims[i] for i below AimCount, so both lists
    /// need at least AimCount entries or the List indexer throws ArgumentOutOfRangeException.
    /// </summary>
    [Header("Settings")]
    [Range(1, 5)]
    public int AimCount;

    [Header("AllControlPanel")]
    public RectTransform ControlButtons;
    public GameObject ControlButtonsOpenCloseArrows;

    public RectTransform ControlButtonsOpenCloseArrowTransform;

    [Header("MainCanvases")]
    public GameObject BlurrBackGroundCanvas;
    public GameObject AimsCanvas;
    public GameObject StepsCanvas;
    public GameObject PerspectiveButtonsCanvas;
    public GameObject PhoneMenuCanvas;
    public GameObject GraphicsSettingsCanvas;
    public GameObject PDFCanvas;
    public GameObject ResetButtonCanvas;


    [Header("Buttons")]
    public Image StepsButton;
    public Image PerspectiveButton;
    public Image PhoneMenuButton;
    public Image TableArrowButton;

    public Image RecordButton;

    [Header("Blurr BackGround Canvas")]
    public RectTransform BlurryImage;
    public RectTransform RayCastBlocker;

    [Header("Aims")]
    public RectTransform AimsPanle;
    public RectTransform Indicator;
    public RectTransform Header;
    public List<RectTransform> Points;
    public List<RectTransform> Aims;
    public RectTransform Video;
    public RectTransform VideoSliderSection;
    public RectTransform StartButton;

    [Header("Steps")]
    public RectTransform LeftStepsArrow;
    public RectTransform RightStepsArrow;
    public RectTransform StepsArea;

    
    [Header("Controls")]
    public RectTransform ControlMenu;

   


    [Header("PhoneMenu")]
    public RectTransform PhoneMenu;

    [Header("GraphicsSettingsMenu")]
    public RectTransform GraphicsSettingsMenu;
    public ResetDefaultSettingsUISettings Temp;

    


    [Header("Table")]
    public RectTransform TableArrow;
    public RectTransform TablePanel;
    public RectTransform TableRecordButtonTransf;
    public RectTransform TableShowResultButtonTransf;
    /// <summary>
    /// Set to true only by Show_ShowResultsButton and never cleared in this class; it picks the
    /// results button's X target when the table moves (open -250 or -225, close -10 or 17).
    /// </summary>
    bool TableShowResultButtonOpened;
    public GameObject TableArrowImageOpen;
    public GameObject TableArrowImageClose;

    public RectTransform MakeSureToSaveSettingsPanel;

    [Header("Reset Button")]
    public RectTransform ResetButtonTransf;


    [Header("Events")]
    public ExperimentGlowManager GlowManager;

    //Flags --------------------------------------
    bool StepsPanelClosed = true;
    /// <summary>
    /// All flags start true, meaning closed, except ControlPanelUp, where true means the control
    /// buttons sit in the raised position.
    /// </summary>
    bool ControlPanelClosed = true;
    bool PhoneMenuPanelClosed = true;
    bool GraphicsSettingsPanelClosed = true;
    bool TablePanelClosed = true;
    bool PDFPanelClosed = true;
    bool ControlPanelUp = true;


    /// <summary>
    /// Stops the main button images from receiving raycasts. The table button is changed only when
    /// TableArrow is assigned, and the record button only when it is assigned.
    /// </summary>
    void DeactivateButtons()
    {
        StepsButton.raycastTarget = PerspectiveButton.raycastTarget = PhoneMenuButton.raycastTarget = false;
        
        if(TableArrow != null)
        {
            TableArrowButton.raycastTarget = false;
        }

        if(RecordButton != null)
        {
            RecordButton.raycastTarget = false;
        }
    }

    void ActivateButtons()
    {
        StepsButton.raycastTarget = PerspectiveButton.raycastTarget = PhoneMenuButton.raycastTarget = true;

        if(TableArrow != null)
        {
            TableArrowButton.raycastTarget = true;
        }

        if(RecordButton != null)
        {
            RecordButton.raycastTarget = true;
        }
    }


    /// <summary>
    /// Each start value is set just before its tween is added, so every tween animates from a known
    /// pose and not from whatever the previous run left behind. Append runs a tween after
    /// everything before it, and Join runs it alongside the previous one. With AimCount 3 the
    /// timing is 1 + 1 + 0.7 + 0.3 + 0.4 + 3 × (0.3 + 0.5) + 0.3, about 6.1 seconds.
    /// </summary>
    void PlayIntroSeq()
    {
        StepsButton.raycastTarget = PerspectiveButton.raycastTarget = PhoneMenuButton.raycastTarget = false;
        if(TableArrow != null)
        {
            TableArrowButton.raycastTarget = false;
        }
        if(RecordButton != null)
        {
            RecordButton.raycastTarget = false;
        }

        BlurrBackGroundCanvas.SetActive(true);
        AimsCanvas.SetActive(true);
        IntroSeq = DOTween.Sequence();
        // The backdrop starts flat in Y and grows to 1, while RayCastBlocker is joined to grow to
        // 850 over the same second.
        BlurryImage.localScale = new Vector3(BlurryImage.localScale.x, 0, BlurryImage.localScale.z);
        IntroSeq.Append(BlurryImage.DOScaleY(1, 1).SetEase(Ease.Linear));
        RayCastBlocker.localScale = new Vector3(RayCastBlocker.localScale.x, 0, RayCastBlocker.localScale.z);
        IntroSeq.Join(RayCastBlocker.DOScaleY(850, 1).SetEase(Ease.Linear));
        AimsPanle.sizeDelta = new Vector2 (0, 588);
        IntroSeq.Append(AimsPanle.DOSizeDelta(new Vector2(1634, AimsPanle.sizeDelta.y), 1).SetEase(Ease.OutSine));
        Video.anchoredPosition3D = new Vector3(Video.anchoredPosition.x, 250, Video.anchoredPosition3D.z);
        IntroSeq.Append(Video.DOAnchorPos3DY(-250,0.7f).SetEase(Ease.OutExpo));
        Indicator.anchoredPosition3D = new Vector3(-50, Indicator.anchoredPosition3D.y, Indicator.anchoredPosition3D.z);
        IntroSeq.Append(Indicator.DOAnchorPos3DX(-30, 0.3f).SetEase(Ease.OutExpo));
        Header.anchoredPosition3D = new Vector3(-500, Header.anchoredPosition3D.y, Header.anchoredPosition3D.z);
        IntroSeq.Append(Header.DOAnchorPos3DX(0, 0.4f).SetEase(Ease.OutExpo));
        // Every entry in both lists is reset to its hidden X, but only the first AimCount entries
        // are animated back in, so any extras stay at -100 and -1500.
        foreach(RectTransform T in Points)
        {
            T.anchoredPosition3D = new Vector3(-100, T.anchoredPosition3D.y, T.anchoredPosition3D.z);
        }
        foreach(RectTransform T in Aims)
        {
            T.anchoredPosition3D = new Vector3(-1500, T.anchoredPosition3D.y, T.anchoredPosition3D.z);
        }
        for(int i = 0; i < AimCount; i++)
        {
            RectTransform Point = Points[i];
            RectTransform Aim = Aims[i];
            IntroSeq.Append(Point.DOAnchorPos3DX(60, 0.3f).SetEase(Ease.OutExpo));
            IntroSeq.Append(Aim.DOAnchorPos3DX(-380, 0.5f).SetEase(Ease.OutExpo));
        }
        StartButton.anchoredPosition3D = new Vector3(StartButton.anchoredPosition3D.x, -100, StartButton.anchoredPosition3D.z);
        IntroSeq.Append(StartButton.DOAnchorPos3DY(70, 0.3f).SetEase(Ease.OutExpo)); 

        IntroSeq.PlayForward();
    }


    /// <summary>
    /// Reverses the intro with short InExpo tweens, and each aim leaves before its point. With
    /// AimCount 3 it takes 0.1 + 0.6 + 0.1 + 0.1 + 0.2 + 0.2 + 0.2, about 1.5 seconds.
    /// </summary>
    void PlayIntroSeqBackward()
    {

        IntroSeqBackward = DOTween.Sequence();
        IntroSeqBackward.Append(StartButton.DOAnchorPos3DY(-100, 0.1f).SetEase(Ease.InExpo)); 
        for(int i = 0; i < AimCount; i++)
        {
            RectTransform Point = Points[i];
            RectTransform Aim = Aims[i];
            IntroSeqBackward.Append(Aim.DOAnchorPos3DX(-1500, 0.1f).SetEase(Ease.InExpo));
            IntroSeqBackward.Append(Point.DOAnchorPos3DX(-100, 0.1f).SetEase(Ease.InExpo));
        }

        IntroSeqBackward.Append(Header.DOAnchorPos3DX(-500, 0.1f).SetEase(Ease.InExpo));
        IntroSeqBackward.Append(Indicator.DOAnchorPos3DX(-50, 0.1f).SetEase(Ease.InExpo));
        IntroSeqBackward.Append(Video.DOAnchorPos3DY(250, 0.2f).SetEase(Ease.InExpo));
        IntroSeqBackward.Append(AimsPanle.DOSizeDelta(new Vector2(0, AimsPanle.sizeDelta.y), 0.2f).SetEase(Ease.Linear));
        IntroSeqBackward.Join(RayCastBlocker.DOScaleY(0, 0.2f).SetEase(Ease.Linear));
        // The callback runs only after the backdrop has shrunk, so the canvases are hidden once
        // the animation is done. It also turns the buttons switched off by PlayIntroSeq back on
        // and enables GlowManager if one is set.
        IntroSeqBackward.Append(BlurryImage.DOScaleY(0, 0.2f).SetEase(Ease.Linear)).AppendCallback(() =>
        {

            BlurrBackGroundCanvas.SetActive(false);
            AimsCanvas.SetActive(false);

            StepsButton.raycastTarget = PerspectiveButton.raycastTarget = PhoneMenuButton.raycastTarget = true;
            if(TableArrow != null)
            {
                TableArrowButton.raycastTarget = true;
            }

            if(RecordButton != null)
            {
                RecordButton.raycastTarget = true;
            }

            if( GlowManager != null)
            {
                GlowManager.enabled = true;
            }
            
        });
    }

    /// <summary>
    /// The canvas is activated before the tweens so the slide is visible. Both arrows move
    /// together, and then StepsArea slides to X 0 from the 520 that Start and PlayCloseStepsPanel
    /// leave it at.
    /// </summary>
    void PlayOpenStepsPanel()
    {
        StepsCanvas.SetActive(true);
        StepsPanelSeq = DOTween.Sequence();
        StepsPanelSeq.Append(RightStepsArrow.DOAnchorPos3DY(44,0.3f).SetEase(Ease.Linear)); 
        StepsPanelSeq.Join(LeftStepsArrow.DOAnchorPos3DX(-18, 0.3f).SetEase(Ease.Linear));
        StepsPanelSeq.Append(StepsArea.DOAnchorPos3DX(0, 0.3f).SetEase(Ease.Linear));
    }
    /// <summary>
    /// Mirrors the open sequence: StepsArea slides out to 520 first, then both arrows return
    /// together to Y -30 and X 20.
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


    void PlayOpenControlPanelMenu()
    {
        // The phone menu's canvas is hidden at once, and its shrink tween and flag update still
        // run, so its later callback sees the menu as closed.
        if(PhoneMenuPanelClosed == false)
        {
            PhoneMenuCanvas.SetActive(false);
            PlayClosePhoneMenu();
            PhoneMenuPanelClosed = true;
        }
        PerspectiveButtonsCanvas.SetActive(true);
        ControlsPanelSeq = DOTween.Sequence();
        // Only the width animates, to 210 over 0.2 seconds; the height is read from the current
        // sizeDelta and kept.
        ControlsPanelSeq.Append(ControlMenu.DOSizeDelta(new Vector2(210, ControlMenu.sizeDelta.y), 0.2f).SetEase(Ease.Linear)); 
    }

    void PlayCloseControlPanelMenu()
    {
        ControlsPanelSeq = DOTween.Sequence();
        ControlsPanelSeq.Append(ControlMenu.DOSizeDelta(new Vector2(0, ControlMenu.sizeDelta.y), 0.2f).SetEase(Ease.Linear))
                        .AppendCallback(()=>
                        {
                            // A panel opened again before this close ended stays shown.
                            if (ControlPanelClosed)
                            {
                                PerspectiveButtonsCanvas.SetActive(false);
                            }
                        });      
    }


    void PlayOpenPhoneMenu()
    {
        // Mirrors PlayOpenControlPanelMenu: an open control menu is hidden at once and marked
        // closed before the phone menu opens.
        if(ControlPanelClosed == false)
        {
            PerspectiveButtonsCanvas.SetActive(false);
            PlayCloseControlPanelMenu();
            ControlPanelClosed = true;
        }
        
        PhoneMenuCanvas.SetActive(true);
        Sequence Seq = DOTween.Sequence();
        // The width stays 193 while the height grows to 438; PlayClosePhoneMenu shrinks only the
        // height back to 0.
        Seq.Append(PhoneMenu.DOSizeDelta(new Vector2(193, 438), 0.8f).SetEase(Ease.OutExpo));  
    }

    void PlayClosePhoneMenu()
    {
        Sequence Seq = DOTween.Sequence();
        Seq.Append(PhoneMenu.DOSizeDelta(new Vector2(193,0), 0.3f).SetEase(Ease.OutSine))
           .AppendCallback(()=>
            {
                // A panel opened again before this close ended stays shown.
                if (PhoneMenuPanelClosed)
                {
                    PhoneMenuCanvas.SetActive(false);
                }
            });
    }



    void PlayOpenGraphicsSettingsMenu()
    {
        // Unlike the control and phone openers, these closes leave their canvases active. Because
        // each flag is set to true right after the close starts, each close callback finds its
        // panel closed and hides the canvas once its animation ends.
        if(StepsPanelClosed == false)
        {
            PlayCloseStepsPanel();
            StepsPanelClosed = true;
        }

        if(ControlPanelClosed == false)
        {
            PlayCloseControlPanelMenu();
            ControlPanelClosed = true;
        }
        if(PhoneMenuPanelClosed == false)
        {
            PlayClosePhoneMenu();
            PhoneMenuPanelClosed = true;
        }
        

        DeactivateButtons();
        Temp.ReActivateCanvasGroups();
        GraphicsSettingsCanvas.SetActive(true);
       // The 0.5-second blur is joined with the 1-second blocker tween, so the sequence is 1
       // second long when the menu move is appended, and the menu starts rising at the 1-second
       // mark.
       Sequence seq = DOTween.Sequence();
        BlurrBackGroundCanvas.SetActive(true);
        
        BlurryImage.localScale = new Vector3(BlurryImage.localScale.x, 0, BlurryImage.localScale.z);
       
        seq.Append(BlurryImage.DOScaleY(1, 0.5f).SetEase(Ease.Linear));
        RayCastBlocker.localScale = new Vector3(RayCastBlocker.localScale.x, 0, RayCastBlocker.localScale.z);
        seq.Join(RayCastBlocker.DOScaleY(850, 1).SetEase(Ease.Linear));
        // This moves the local position, not the anchored position, up to Y 12; the close sequence
        // sends it back to local Y 600.
        seq.Append(GraphicsSettingsMenu.DOLocalMoveY(12, 0.7f).SetEase(Ease.OutExpo));
    }

    /// <summary>
    /// Shrinks the save prompt (0.5 s), raises the menu to 600 (0.7 s), then shrinks the backdrop
    /// and blocker together (0.2 s), about 1.4 seconds in all. The callback then hides both
    /// canvases and restores button raycasts.
    /// </summary>
    void PlayCloseGraphicsSettingsMenu()
    {
       Sequence seq = DOTween.Sequence();
        seq.Append(MakeSureToSaveSettingsPanel.DOScale(new Vector3(0,0,0), 0.5f).SetEase(Ease.OutExpo));  
        seq.Append(GraphicsSettingsMenu.DOLocalMoveY(600, 0.7f).SetEase(Ease.OutSine));
        seq.Append(BlurryImage.DOScaleY(0, 0.2f).SetEase(Ease.Linear));
        seq.Join(RayCastBlocker.DOScaleY(0, 0.2f).SetEase(Ease.Linear)).AppendCallback(() =>
        {
            GraphicsSettingsCanvas.SetActive(false);
            BlurrBackGroundCanvas.SetActive(false);
            ActivateButtons();
        });
    }




    /// <summary>
    /// The table arrow stops taking raycasts for the 0.7 seconds the slide takes and is re-enabled
    /// in the callback, so the table cannot be toggled again while it is still moving.
    /// </summary>
    public void PlayOpenTable()
    {
        if(TableArrow != null)
        {
            TableArrowButton.raycastTarget = false;
        }
        Sequence seq = DOTween.Sequence();
        seq.Append(TablePanel.DOAnchorPosX(-121.5f, 0.7f).SetEase(Ease.OutExpo));
        seq.Join(TableRecordButtonTransf.DOAnchorPosX(-250.9f, 0.7f).SetEase(Ease.OutExpo));
        
        // With the results button already shown, it moves to -250 with the record button and
        // arrow; otherwise it moves to -225.
        float GotoPos = 0;
        if(TableShowResultButtonOpened == true)
        {
            GotoPos = -250;
        }
        else{
            GotoPos = -225;
        } 

        
        seq.Join(TableShowResultButtonTransf.DOAnchorPosX(GotoPos, 0.7f).SetEase(Ease.OutExpo));
        // All four tweens are joined, so they finish together, and only then does the callback
        // swap the open arrow image for the close image.
        seq.Join(TableArrow.DOAnchorPosX(-250.9f, 0.7f).SetEase(Ease.OutExpo)).AppendCallback
        (
            ()=>
            {
                TableArrowImageOpen.SetActive(false);
                TableArrowImageClose.SetActive(true); 

                if(TableArrow != null)
                {
                    TableArrowButton.raycastTarget = true;
                }
            }
        );
    }

    public void PlayCloseTable()
    {
        if(TableArrow != null)
        {
            TableArrowButton.raycastTarget = false;
        }
        Sequence Seq = DOTween.Sequence();
        Seq.Append(TablePanel.DOAnchorPosX(120.6f, 0.7f).SetEase(Ease.OutSine));
        // Closed positions: the results button goes to -10 if it has been shown and to 17 if not,
        // while the record button and arrow go to -10.
        float GotoPos = 0;
        if(TableShowResultButtonOpened == true)
        {
            GotoPos = -10;  
        }
        else{
            GotoPos = 17;
        } 
        Seq.Join(TableShowResultButtonTransf.DOAnchorPosX(GotoPos, 0.7f).SetEase(Ease.OutSine));
        Seq.Join(TableRecordButtonTransf.DOAnchorPosX(-10, 0.7f).SetEase(Ease.OutSine));
       
        Seq.Join(TableArrow.DOAnchorPosX(-10, 0.7f).SetEase(Ease.OutSine)).AppendCallback
        (
            ()=>
            {
                TableArrowImageOpen.SetActive(true);
                TableArrowImageClose.SetActive(false);

                if(TableArrow != null)
                {
                    TableArrowButton.raycastTarget = true;
                }
            }
        );
    }

    public void PlayOpenPDFPanel()
    {
        // The three side canvases are hidden right away. Their close animations and flag updates
        // still run, so their state stays consistent with the hidden canvases.
        StepsCanvas.SetActive(false);
        PerspectiveButtonsCanvas.SetActive(false);
        PhoneMenuCanvas.SetActive(false);
        if(StepsPanelClosed == false)
        {
            PlayCloseStepsPanel();
            StepsPanelClosed = true;
        }

        if(ControlPanelClosed == false)
        {
            PlayCloseControlPanelMenu();
            ControlPanelClosed = true;
        }
        if(PhoneMenuPanelClosed == false)
        {
            PlayClosePhoneMenu();
            PhoneMenuPanelClosed = true;
        }
        PDFCanvas.SetActive(true);
        ControlButtonsOpenCloseArrows.SetActive(true);
        // This toggles rather than forces the buttons down: from the usual ControlPanelUp true it
        // calls PlayControlPanelButtonsDown, but if the buttons were already down it would raise
        // them.
        ToggleControlButtonsPanelUpDown();
    }

    public void PlayClosePDFPanel()
    {

        StepsCanvas.SetActive(false);
        PerspectiveButtonsCanvas.SetActive(false);
        PhoneMenuCanvas.SetActive(false);
        if(StepsPanelClosed == false)
        {
            PlayCloseStepsPanel();
            StepsPanelClosed = true;
        }

        if(ControlPanelClosed == false)
        {
            PlayCloseControlPanelMenu();
            ControlPanelClosed = true;
        }
        if(PhoneMenuPanelClosed == false)
        {
            PlayClosePhoneMenu();
            PhoneMenuPanelClosed = true;
        }

        PDFCanvas.SetActive(false);
        ControlButtonsOpenCloseArrows.SetActive(false);
        // Unlike the open path, this raises the buttons only when they are down, so closing the
        // PDF always leaves them up with ControlPanelUp true.
        if(ControlPanelUp == false)
        {
            PlayControlPanelButtonsUp();
            ControlPanelUp = true;
        }
    }

    /// <summary>
    /// Moves the buttons to Y -4 and rotates the arrow to Z 180, while PlayControlPanelButtonsDown
    /// uses Y -30 and Z 0. RotateMode.Fast takes the shortest path between angles.
    /// </summary>
    public void PlayControlPanelButtonsUp()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(ControlButtons.DOAnchorPos3DY(-4, 0.5f).SetEase(Ease.OutSine));  
        seq.Join(ControlButtonsOpenCloseArrowTransform.DOLocalRotate(new Vector3(0,0,180), 0.5f, RotateMode.Fast).SetEase(Ease.OutExpo));

    }

    public void PlayControlPanelButtonsDown()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(ControlButtons.DOAnchorPos3DY(-30, 0.7f).SetEase(Ease.OutExpo));  
        seq.Join(ControlButtonsOpenCloseArrowTransform.DOLocalRotate(new Vector3(0,0,0), 0.5f, RotateMode.Fast).SetEase(Ease.OutExpo));

    }

    /// <summary>
    /// Not a toggle and not tied to a flag: it activates the canvas and slides the button to Y 15,
    /// and nothing in this class hides it again.
    /// </summary>
    public void PlayOpenResetExperimentButton()
    {
        ResetButtonCanvas.SetActive(true);
        ResetButtonTransf.DOAnchorPos3DY(15, 0.7f).SetEase(Ease.OutExpo);
    }


    /// <summary>
    /// The video slider section moves to X -670 here and back to X 0 in PlayVideoSectionGoRight,
    /// both over 0.5 seconds.
    /// </summary>
    public void PlayVideoSectionGoLeft()
    {
        Sequence Seq = DOTween.Sequence();
        Seq.Append(VideoSliderSection.DOAnchorPos3DX(-670, 0.5f).SetEase(Ease.OutSine));
    }

    public void PlayVideoSectionGoRight()
    {
        Sequence Seq = DOTween.Sequence();
        Seq.Append(VideoSliderSection.DOAnchorPos3DX(0, 0.5f).SetEase(Ease.OutSine));
    }


    // Start is called before the first frame update
    // main anim after scene loading 
    void Start()
    {
        // After the intro starts, the steps arrows and area are placed at the same values
        // PlayCloseStepsPanel targets (-30, 20, 520), so the first open animates from the closed
        // pose.
        PlayIntroSeq();
        RightStepsArrow.anchoredPosition3D = new Vector3(RightStepsArrow.anchoredPosition3D.x, -30, RightStepsArrow.anchoredPosition3D.z);
        LeftStepsArrow.anchoredPosition3D = new Vector3(20, LeftStepsArrow.anchoredPosition3D.y, LeftStepsArrow.anchoredPosition3D.z);
        StepsArea.anchoredPosition3D = new Vector3(520, StepsArea.anchoredPosition3D.y, StepsArea.anchoredPosition3D.z);
    }

    /// <summary>
    /// Public way to start PlayIntroSeqBackward, whose final callback is what restores the buttons
    /// the intro switched off.
    /// </summary>
    public void PlayIntoSeqBackward()
    {
       PlayIntroSeqBackward();
    }


    /// <summary>
    /// While StepsSwapper.swapping is true the call does nothing. The flag is flipped right after
    /// the Play call, and the close callback reads it when the animation ends, so reopening during
    /// a close keeps StepsCanvas active.
    /// </summary>
    public void ToggleStepsPanel()
    {
        if(StepsSwapper.swapping == true)
        {
            return;
        }

        if(StepsPanelClosed == true)
        {
            PlayOpenStepsPanel();
            StepsPanelClosed = false;
        }
        else{

            PlayCloseStepsPanel();
            StepsPanelClosed =  true;
        }
    }

    /// <summary>
    /// Opening also closes an open phone menu inside PlayOpenControlPanelMenu, so at most one of
    /// these two menus stays open.
    /// </summary>
    public void ToggleControlsPanel()
    {
        
        if(ControlPanelClosed == true)
        {
            PlayOpenControlPanelMenu();
            ControlPanelClosed = false;
        }
        else{

            PlayCloseControlPanelMenu();
            ControlPanelClosed =  true;
        }
    }

    public void TogglePhoneMenuPanel()
    {
        if(PhoneMenuPanelClosed == true)
        {
            PlayOpenPhoneMenu();
            PhoneMenuPanelClosed = false;
        }
        else{

            PlayClosePhoneMenu();
            PhoneMenuPanelClosed =  true;
        }
    }

    /// <summary>
    /// The flag flips right away. A second call during the open animation starts the close sequence
    /// while the open one is still running.
    /// </summary>
    public void ToggleGraphicsSettingsPanel()
    {
     

        if(GraphicsSettingsPanelClosed == true)
        {
            PlayOpenGraphicsSettingsMenu();
            GraphicsSettingsPanelClosed = false;
        }
        else{

            PlayCloseGraphicsSettingsMenu();
            GraphicsSettingsPanelClosed =  true;
        }
    }

    public void ToggleTablePanel()
    {
        if(TablePanelClosed == true)
        {
            PlayOpenTable();
            TablePanelClosed = false;
        }
        else{
            PlayCloseTable();
            TablePanelClosed = true;
        }
    }

    /// <summary>
    /// One-way version of ToggleTablePanel: when the table is already open, nothing happens.
    /// </summary>
    public void OpenTablePanelIfClosed()
    {
        if(TablePanelClosed == true)
        {
            PlayOpenTable();
            TablePanelClosed = false;
        }
    }

    public void TogglePDFPanel()
    {
        if(PDFPanelClosed == true)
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
    /// Also called by PlayOpenPDFPanel. Each call alternates between the down pose (Y -30) and the
    /// up pose (Y -4) and keeps ControlPanelUp in step.
    /// </summary>
    public void ToggleControlButtonsPanelUpDown()
    {
        if(ControlPanelUp == true)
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

    /// <summary>
    /// Chooses the target from the table state: -10 when closed and -250 when open, the same values
    /// the table moves use once the flag is true. Setting the flag makes every later table open or
    /// close carry the button along to these positions.
    /// </summary>
    public void Show_ShowResultsButton()
    {
        if(TablePanelClosed == true)
        {
            
            TableShowResultButtonTransf.DOAnchorPosX(-10, 0.7f).SetEase(Ease.OutExpo);
        }
        else{
            TableShowResultButtonTransf.DOAnchorPosX(-250, 0.7f).SetEase(Ease.OutExpo);
        }

        TableShowResultButtonOpened = true;
    }
}
