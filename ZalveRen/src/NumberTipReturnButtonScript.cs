/*
 * Polls each listed number tip every frame and works one shared return button for them. While a
 * tip is showing, Update keeps camera controls stopped and swap arrows disabled. When a tip raises
 * CanShowReturnButton, Update slides the button in, remembers that tip's index and clears the
 * flag. OnReturnPressed closes the remembered tip, slides the button out and restores the
 * controls.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static UnityEngine.EventSystems.EventTrigger;

public class NumberTipReturnButtonScript : MonoBehaviour
{
    public OrbitCameraControls CameraControls;
    public ModelSwapperScript ModelSwapper;
    public List<NumberTipAnimatorScript> NumberTips;
    public bool ReturnButtonShowed;

    /// <summary>
    /// This flag is static, so it is shared by every instance and read by
    /// NumberTipAnimatorScript.ShowNumberTip.
    /// </summary>
    public static bool IsNumerCurrentlyShowed;

    /// <summary>
    /// A value of -1 means no tip has asked for the button yet, so a return press then only hides
    /// the button.
    /// </summary>
    private int CurrentOpendNumberTipIndex = -1;

    private RectTransform Rect;

    private void Start()
    {
        Rect = GetComponent<RectTransform>();
    }

    private void Update()
    {
        for (int i = 0; i < NumberTips.Count; i++)
        {
            if (NumberTips[i] != null)
            {
                if (NumberTips[i].Showed)
                {
                    CameraControls.SetStopCameraControls(true);
                    ModelSwapper.DisableSwapArrows();
                }

                if (NumberTips[i].CanShowReturnButton && !ReturnButtonShowed)
                {
                    ShowRetrunButton();
                    CurrentOpendNumberTipIndex = i;

                    NumberTips[i].CanShowReturnButton = false;
                }

                // Because the flag is ORed with itself, Update can only set it true or keep it
                // false. UnShowRetrunButton is what clears it after a tip has shown.
                if(NumberTips[i].Showed || IsNumerCurrentlyShowed)
                {
                    IsNumerCurrentlyShowed = true;
                }
                else
                {
                    IsNumerCurrentlyShowed = false;
                }
            }
        }
    }

    private void ShowRetrunButton()
    {
        Rect.DOAnchorPos3DX(20.22871f, 0.7f).SetEase(Ease.OutExpo);
        ReturnButtonShowed = true;
    }

    private void UnShowRetrunButton()
    {
        Rect.DOAnchorPos3DX(-50, 0.7f).SetEase(Ease.OutExpo);
        ReturnButtonShowed = false;
        // Clearing this flag lets ShowNumberTip open a tip again.
        IsNumerCurrentlyShowed = false;

        CameraControls.SetStopCameraControls(false);
        ModelSwapper.EnableSwapArrows();
    }

    public void OnReturnPressed()
    {
        if(CurrentOpendNumberTipIndex >= 0)
        {
            NumberTips[CurrentOpendNumberTipIndex].CloseShowNumberTip();
        }

        UnShowRetrunButton();
    }
}
