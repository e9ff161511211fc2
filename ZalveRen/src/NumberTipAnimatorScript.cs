/*
 * Drives one number tip panel. Start records the title background's laid-out X, then parks the
 * line, info box, header, title background and text offscreen. ShowNumberTip runs a coroutine only
 * when the static flag on NumberTipReturnButtonScript says no tip is shown. The coroutine swaps
 * the number objects, hands view control from the orbit controls to Cam, plays a DOTween sequence
 * that slides the pieces in one after another, and then raises CanShowReturnButton.
 * CloseShowNumberTip undoes the swaps at once and snaps every piece back to the Start positions.
 * The return-button script polls Showed and CanShowReturnButton.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class NumberTipAnimatorScript : MonoBehaviour
{
    [Header("Virtual Camera")]
    public GameObject Cam;

    [Header("UI Elements")]
    public GameObject MainNumber;
    public GameObject SecondNumber;
    public RectTransform Line;
    public RectTransform InfoBox;
    public RectTransform InfoBoxLine;
    public RectTransform HeaderText;
    public RectTransform TitleBackground;
    public RectTransform Text;

    [Header("Return Button")]
    public bool CanShowReturnButton;
    public bool Showed;

    private OrbitCameraControls VirtualCameraControls;
    private float InitTitleBackgroundRectXPos;

    // Start is called before the first frame update
    void Start()
    {
        // Must be read before the title background is moved offscreen below, because the show
        // sequence slides it back to this X.
        InitTitleBackgroundRectXPos = TitleBackground.anchoredPosition3D.x;

        // Needs an object tagged VirtualCamera that carries OrbitCameraControls.
        VirtualCameraControls = GameObject.FindGameObjectWithTag("VirtualCamera").GetComponent<OrbitCameraControls>();

        // The line starts collapsed to 5 wide at X 37, and the show sequence grows it to 213 wide
        // at X 83.
        Line.sizeDelta = new Vector2(5, Line.sizeDelta.y);
        Line.anchoredPosition3D = new Vector3(37, Line.anchoredPosition3D.y, Line.anchoredPosition3D.z);

        InfoBox.anchoredPosition3D = new Vector3(-480, InfoBox.anchoredPosition3D.y, InfoBox.anchoredPosition3D.z);
        InfoBoxLine.anchoredPosition3D = new Vector3(-330, InfoBoxLine.anchoredPosition3D.y, InfoBoxLine.anchoredPosition3D.z);
        HeaderText.anchoredPosition3D = new Vector3(-350, HeaderText.anchoredPosition3D.y, HeaderText.anchoredPosition3D.z);

        // Shifts left by twice the width plus 50, so X 100 and width 200 give 100 - 400 - 50 =
        // -350.
        float TitleBackgroundInitXPos = TitleBackground.anchoredPosition3D.x - TitleBackground.sizeDelta.x * 2 - 50;
        TitleBackground.anchoredPosition3D = new Vector3(TitleBackgroundInitXPos, TitleBackground.anchoredPosition3D.y, TitleBackground.anchoredPosition3D.z);
        Text.anchoredPosition3D = new Vector3(Text.anchoredPosition3D.x, -570, Text.anchoredPosition3D.z);
    }

    public void ShowNumberTip()
    {
        // Stops a second tip from opening while another is on screen.
        if (!NumberTipReturnButtonScript.IsNumerCurrentlyShowed)
        {
            StartCoroutine(PlayShowNumberTip());
        }
    }

    public void CloseShowNumberTip()
    {
        PlayCloseNumberTip();
    }

    IEnumerator PlayShowNumberTip()
    {
        // Set first so the return-button script's Update locks camera controls and swap arrows
        // from the next frame.
        Showed = true;

        MainNumber.SetActive(false);
        SecondNumber.SetActive(true);

        VirtualCameraControls.enabled = false;
        Cam.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        // Append runs each tween after the one before it, and Join runs the line's resize
        // alongside its move, so the sequence lasts 0.7 + 0.5 + 0.7 × 4 = 4.0 seconds.
        Sequence seq = DOTween.Sequence();

        seq.Append(Line.DOAnchorPos3DX(83, 0.7f).SetEase(Ease.InOutExpo));
        seq.Join(Line.DOSizeDelta(new Vector2(213, 5), 0.7f).SetEase(Ease.InOutExpo));

        seq.Append(InfoBox.DOAnchorPos3DX(322, 0.5f).SetEase(Ease.OutExpo));

        seq.Append(InfoBoxLine.DOAnchorPos3DX(-277, 0.7f).SetEase(Ease.OutExpo));
        seq.Append(HeaderText.DOAnchorPos3DX(283, 0.7f).SetEase(Ease.OutExpo));

        seq.Append(TitleBackground.DOAnchorPos3DX(InitTitleBackgroundRectXPos, 0.7f).SetEase(Ease.OutExpo));
        seq.Append(Text.DOAnchorPos3DY(-237, 0.7f).SetEase(Ease.OutExpo));       

        // This wait equals the sequence length, so the return button is requested only once
        // everything has slid in.
        yield return new WaitForSeconds(4f);

        // NumberTipReturnButtonScript.Update reads this flag, shows its button and clears it.
        CanShowReturnButton = true;
    }

    /// <summary>
    /// Nothing is tweened on close, and the positions repeat the Start values so the next show
    /// starts from the same place.
    /// </summary>
    private void PlayCloseNumberTip()
    {
        SecondNumber.SetActive(false);
        MainNumber.SetActive(true);


        Cam.SetActive(false);
        VirtualCameraControls.enabled = true;

        Line.sizeDelta = new Vector2(5, Line.sizeDelta.y);
        Line.anchoredPosition3D = new Vector3(37, Line.anchoredPosition3D.y, Line.anchoredPosition3D.z);

        InfoBox.anchoredPosition3D = new Vector3(-480, InfoBox.anchoredPosition3D.y, InfoBox.anchoredPosition3D.z);
        InfoBoxLine.anchoredPosition3D = new Vector3(-330, InfoBoxLine.anchoredPosition3D.y, InfoBoxLine.anchoredPosition3D.z);
        HeaderText.anchoredPosition3D = new Vector3(-350, HeaderText.anchoredPosition3D.y, HeaderText.anchoredPosition3D.z);

        float TitleBackgroundInitXPos = TitleBackground.anchoredPosition3D.x - TitleBackground.sizeDelta.x * 2 - 50;
        TitleBackground.anchoredPosition3D = new Vector3(TitleBackgroundInitXPos, TitleBackground.anchoredPosition3D.y, TitleBackground.anchoredPosition3D.z);
        Text.anchoredPosition3D = new Vector3(Text.anchoredPosition3D.x, -570, Text.anchoredPosition3D.z);

        Showed = false;
    }
}
