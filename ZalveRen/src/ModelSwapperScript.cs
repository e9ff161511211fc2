/*
 * Cycles a carousel of models with matching indicator dots, using DOTween to slide the outgoing
 * model off one side and bring the incoming one in from the other. Buttons call SetDoSwapRight or
 * SetDoSwapLeft, which only raise flags. Update then asks the camera to reset once, waits for the
 * camera check, stops camera controls and runs SwapRight or SwapLeft. Those update the dot index
 * with wraparound, recolour the dots and call SwapModels, whose tween callback hides the old
 * model, shows the new number tips and re-enables the arrows and camera controls.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a model with the number tip objects shown while it is the active model.
/// </summary>
[System.Serializable]
public class _ModelWithNumberTips
{
    public GameObject Model;
    public List<GameObject> NumberTips;
}
public class ModelSwapperScript : MonoBehaviour
{
    public Color ActivatedDotColor;
    public Color DeactivatedDotColor;
    public List<Image> Dots;
    /// <summary>
    /// Index into both Dots and Models, so Models needs at least as many entries as Dots.
    /// </summary>
    public int CurrentActivatedDot;
    public int previousActivatedDot = 0;

    public Button RightSwapArrowButton;
    public Button LeftSwapArrowButton;

    public OrbitCameraControls CameraControls;

    [Header("Models")]
    public List<_ModelWithNumberTips> Models;

    /// <summary>
    /// Local X where an incoming model starts. On a right swap the new model enters from +7 and the
    /// old one leaves to -7.
    /// </summary>
    public float SwapXTarget = 7f;

    /// <summary>
    /// Each model's local X captured in Start, in Models order, so an incoming model returns to
    /// where it began.
    /// </summary>
    private List<float> ModelOriginalXpos = new List<float>(); 

    public bool DoSwapRight;
    public bool DoSwapLeft;
    

    /// <summary>
    /// Keeps the camera reset request to one per pending swap; it is cleared when the swap runs.
    /// </summary>
    public bool DoResetOnce;
    // Start is called before the first frame update
    void Start()
    {
        foreach(_ModelWithNumberTips Model in Models)
        {
            ModelOriginalXpos.Add(Model.Model.transform.localPosition.x);
        }
    }

    public void DisableSwapArrows()
    {
        RightSwapArrowButton.interactable = false;
        LeftSwapArrowButton.interactable = false;
    }
    public void EnableSwapArrows()
    {
        RightSwapArrowButton.interactable = true; 
        LeftSwapArrowButton.interactable = true;
    }

    public void SetDoSwapRight()
    {
        DoSwapRight = true; 
    }
    public void SetDoSwapLeft()
    {
        DoSwapLeft = true;
    }

    public void SwapRight()
    {
        // The arrows stay non-interactable until the tween callback in SwapModels, so they can't
        // start a second swap mid-animation.
        DisableSwapArrows();
        previousActivatedDot = CurrentActivatedDot;
        CurrentActivatedDot++;

        // Wraps past the last dot to the first: with three dots, index 2 becomes 0.
        if(CurrentActivatedDot >= Dots.Count)
        {
            CurrentActivatedDot = 0;
        }

        for(var i = 0; i < Dots.Count; i++)
        {
            if(CurrentActivatedDot == i)
            {
                Dots[i].color = ActivatedDotColor;
            }
            else
            {
                Dots[i].color = DeactivatedDotColor;
            }
        }

        SwapModels(CurrentActivatedDot, previousActivatedDot, 1);

    }
    public void SwapLeft()
    {
        DisableSwapArrows();
        previousActivatedDot = CurrentActivatedDot;

        CurrentActivatedDot--;
        // Wraps below zero to the last dot: with three dots, index 0 becomes 2.
        if (CurrentActivatedDot < 0)
        {
            CurrentActivatedDot = Dots.Count-1;
        }

        for (var i = 0; i < Dots.Count; i++)
        {
            if (CurrentActivatedDot == i)
            {
                Dots[i].color = ActivatedDotColor;
            }
            else
            {
                Dots[i].color = DeactivatedDotColor;
            }
        }

        SwapModels(CurrentActivatedDot, previousActivatedDot, -1);
    }

    /// <summary>
    /// Direction 1 brings the new model in from +SwapXTarget and pushes the old one to
    /// -SwapXTarget, and -1 mirrors this. Any other value only hides the old tips.
    /// </summary>
    public void SwapModels(int Current, int previous, int direction)
    {
        foreach (GameObject tip in Models[previousActivatedDot].NumberTips)
        {
            tip.SetActive(false);
        }

        if (direction == 1) 
        {
            Models[Current].Model.transform.localPosition = new Vector3(SwapXTarget, Models[Current].Model.transform.localPosition.y, Models[Current].Model.transform.localPosition.z);
            Models[Current].Model.SetActive(true);

            Sequence swapSeq = DOTween.Sequence();
            // The two half-second moves run one after the other, so the callback fires one second
            // after the swap starts.
            swapSeq.Append(Models[previous].Model.transform.DOLocalMoveX(-SwapXTarget, 0.5f).SetEase(Ease.InCubic));              
            swapSeq.Append(Models[Current].Model.transform.DOLocalMoveX(ModelOriginalXpos[Current], 0.5f).SetEase(Ease.OutBack))
                .AppendCallback(() =>
                {
                    Models[previous].Model.SetActive(false);

                    foreach (GameObject tip in Models[CurrentActivatedDot].NumberTips)
                    {
                        tip.SetActive(true);
                    }
                    EnableSwapArrows();
                    CameraControls.SetStopCameraControls(false);
                });

        }
        else if (direction == -1) 
        {
            Models[Current].Model.transform.localPosition = new Vector3(-SwapXTarget, Models[Current].Model.transform.localPosition.y, Models[Current].Model.transform.localPosition.z);
            Models[Current].Model.SetActive(true);

            Sequence swapSeq = DOTween.Sequence();
            swapSeq.Append(Models[previous].Model.transform.DOLocalMoveX(SwapXTarget, 0.5f).SetEase(Ease.InCubic));
            swapSeq.Append(Models[Current].Model.transform.DOLocalMoveX(ModelOriginalXpos[Current], 0.5f).SetEase(Ease.OutBack))
                .AppendCallback(() =>
                {
                    Models[previous].Model.SetActive(false);


                    foreach (GameObject tip in Models[CurrentActivatedDot].NumberTips)
                    {
                        tip.SetActive(true);
                    }
                    EnableSwapArrows();
                    CameraControls.SetStopCameraControls(false);
                });

        }
    }

    void Update()
    {
        // Until the camera check below passes, the flags stay set and this block runs again each
        // frame.
        if(DoSwapRight || DoSwapLeft)
        {
            if(!DoResetOnce)
            {
                CameraControls.ResetCameraViewBeforeModelSwap();
                DoResetOnce = true;
            }

            if (!CameraControls.GetISCurrentlyReset())
            {
                CameraControls.SetStopCameraControls(true);

                // If both flags are set, only the right swap runs, so two swaps never fight over
                // the same models.
                if (DoSwapRight)
                {
                    SwapRight();
                }

                else if (DoSwapLeft)
                {
                    SwapLeft();
                }

                DoSwapRight = false;
                DoSwapLeft = false;
                DoResetOnce = false;
            }
        }
    }
}
