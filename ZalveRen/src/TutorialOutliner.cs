/*
 * Loops a pulse over three nested outline images. Each cycle resets all three to full opacity,
 * then for one duration grows them by increasing amounts while fading. For a second duration it
 * shrinks them back to the scales saved at Start. A closing callback restarts the cycle while
 * Running is true, so Stop takes effect only after the current cycle ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialOutliner : MonoBehaviour
{
    public RectTransform InnerOutline;
    public RectTransform MiddleOutline;
    public RectTransform OuterOutline;

    public Image InnerOutlineImage;
    public Image MiddleOutlineImage;
    public Image OuterOutlineImage;

    public bool Running = true;
    public float duration = 0.2f;
    public Ease ease = Ease.OutSine;

    /// <summary>
    /// Index 0 is the inner scale, 1 the middle and 2 the outer. Play reads the three scales by
    /// these indices.
    /// </summary>
    List<Vector3> OriginalScales=new List<Vector3>();

    // Start is called before the first frame update
    void Start()
    {
        OriginalScales.Add(InnerOutline.localScale);
        OriginalScales.Add(MiddleOutline.localScale);
        OriginalScales.Add(OuterOutline.localScale);

        // Play needs the scales saved above, so it must run after they are added.
        Play();
    }


    public void Play()
    {

        // The previous cycle leaves all three images fully transparent, so without this reset
        // later pulses would be invisible.
        OuterOutlineImage.color = new Color(OuterOutlineImage.color.r, OuterOutlineImage.color.g, OuterOutlineImage.color.b, 1.0f);
        MiddleOutlineImage.color = new Color(MiddleOutlineImage.color.r, MiddleOutlineImage.color.g, MiddleOutlineImage.color.b, 1.0f);
        InnerOutlineImage.color = new Color(InnerOutlineImage.color.r, InnerOutlineImage.color.g, InnerOutlineImage.color.b, 1.0f);

        var sequence = DOTween.Sequence();
        // Growth is measured from the saved scales, not the current ones, so it does not build up
        // across cycles. With an original scale of 1, the targets are inner 1.1, middle 1.2 and
        // outer 1.3 by 1.6, with z forced to 1.
        sequence.Append(InnerOutline.DOScale(new Vector3(OriginalScales[0].x + 0.1f, OriginalScales[0].y + 0.1f, 1f), duration)).SetEase(ease);
        // Append and Join return the sequence, so each SetEase call sets the ease of the whole
        // sequence rather than of one tween.
        sequence.Join(InnerOutlineImage.DOFade(0.5f, duration)).SetEase(ease);
        sequence.Join(MiddleOutline.DOScale(new Vector3(OriginalScales[1].x + 0.2f, OriginalScales[1].y + 0.2f, 1f), duration)).SetEase(ease);
        sequence.Join(MiddleOutlineImage.DOFade(0f, duration)).SetEase(ease);
        sequence.Join(OuterOutline.DOScale(new Vector3(OriginalScales[2].x + 0.3f, OriginalScales[2].y + 0.6f, 1f), duration)).SetEase(ease);
        sequence.Join(OuterOutlineImage.DOFade(0f, duration)).SetEase(ease);

        // Only the inner image fades further here. The middle and outer images are already at 0
        // alpha from the first phase.
        sequence.Append(InnerOutline.DOScale(new Vector3(OriginalScales[0].x, OriginalScales[0].y, 1), duration)).SetEase(ease);
        sequence.Join(InnerOutlineImage.DOFade(0.0f, duration)).SetEase(ease);
        sequence.Join(MiddleOutline.DOScale(new Vector3(OriginalScales[1].x, OriginalScales[1].y, 1), duration)).SetEase(ease);
        sequence.Join(OuterOutline.DOScale(new Vector3(OriginalScales[2].x, OriginalScales[2].y, 1), duration)).SetEase(ease);

        // One cycle lasts twice the duration, 0.4 s at the default, before this callback starts
        // the next one.
        sequence.AppendCallback(() => {

            if (Running)
                Play();;

        });
    }

    public void Stop()
    {
        Running = false;
    }
}
