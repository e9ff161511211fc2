/*
 * Slides a table panel and its arrow tab on and off screen with DOTween and swaps the arrow's open
 * and close icons. Each move joins two 0.7 s anchor tweens into one sequence. The sequence's end
 * callback flips the icons, re-enables the arrow button and updates closed, which ToggleTablePanel
 * reads to pick a direction.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AtomicEmmisionTableAnimator : MonoBehaviour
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
    /// True while the panel is tucked away. Only the end callbacks change it, so it keeps its old
    /// value while a sequence is still playing.
    /// </summary>
    public bool closed = true;

    public void OpenTable()
    {
        if (!closed) return;
        // Clicks on the arrow button are blocked until the sequence's callback turns raycastTarget
        // back on.
        if (TableArrow != null) TableArrowButton.raycastTarget = false;
        Sequence seq = DOTween.Sequence();
        seq.Append
            (
                TablePanel.DOAnchorPosX(-121.5f, 0.7f).SetEase(Ease.OutExpo)
            );
        // Join runs the arrow tween alongside the panel tween, so the panel reaches x -121.5 and
        // the arrow x -250.9 at the same moment, after 0.7 s.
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
        // There is no closed check here; ToggleTablePanel only calls this when closed is false.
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
