/*
 * Slides the control-buttons hint to anchored x 200 over one second with an OutExpo ease, after a
 * half-second delay.
 */
using UnityEngine;
using DG.Tweening;
public class TutorialManager : MonoBehaviour
{
    public GameObject ControlButtonsOutliner;
    public RectTransform ControlButtonsHint;
   
    void Start()
    {
        ControlButtonsHint.DOAnchorPos3DX(200f, 1).SetEase(Ease.OutExpo).SetDelay(0.5f);
    }
}
