/*
 * Moves the blood test table in and out with DOTween: panel and arrow tab slide together over 0.7
 * s, and the arrow icons swap when the slide ends. The closed flag picks the direction in
 * ToggleTablePanel and is updated only by the sequence's end callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BloodTestTableAnimator : MonoBehaviour
{
    [Header("Table Parts")]
    public RectTransform TableArrow;
    public RectTransform TablePanel;

    [Header("Table Buttons")]
    public Image TableArrowButton;

    [Header("Table Images")]
    public GameObject TableArrowImageOpen;
    public GameObject TableArrowImageClose;

    /// <summary>
    /// Starts true, so the first toggle opens the panel; it flips only after a slide finishes.
    /// </summary>
    public bool closed = true;

    public void OpenTable()
    {
        if (!closed) return;
        // Turning off raycastTarget keeps the arrow button from taking clicks until the callback
        // turns it back on.
        if (TableArrow != null) TableArrowButton.raycastTarget = false;
        Sequence seq = DOTween.Sequence();
        seq.Append
            (
                TablePanel.DOAnchorPosX(-121.5f, 0.7f).SetEase(Ease.OutExpo)
            );
        // Joined to the panel tween, so both slide at once; OutExpo on opening, OutSine on
        // closing.
        seq.Join
            (
                TableArrow.DOAnchorPosX(-250.9f, 0.7f).SetEase(Ease.OutExpo)
            );
        seq.AppendCallback(() =>
        {
            TableArrowImageOpen.SetActive(false);
            TableArrowImageClose.SetActive(true);
            if (TableArrow != null) TableArrowButton.raycastTarget = true;
            closed = false;
        });

    }

    public void CloseTable()
    {
        // Runs whatever closed says; ToggleTablePanel only reaches it when the panel is open.
        if (TableArrow != null) TableArrowButton.raycastTarget = false;
        Sequence seq = DOTween.Sequence();
        seq.Append
            (
                TablePanel.DOAnchorPosX(120.6f, 0.7f).SetEase(Ease.OutSine)
            );
        seq.Join
            (
                TableArrow.DOAnchorPosX(-10f, 0.7f).SetEase(Ease.OutSine)
            );
        seq.AppendCallback(() =>
        {
            TableArrowImageOpen.SetActive(true);
            TableArrowImageClose.SetActive(false);
            if (TableArrow != null) TableArrowButton.raycastTarget = true;
            closed = true;
        });
    }


    public void ToggleTablePanel()
    {
        if(closed)
        OpenTable();
        else
            CloseTable();
    }

}
