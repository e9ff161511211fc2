/*
 * Shows and hides a tooltip panel through its Animator when the pointer enters or leaves this
 * object, from UI pointer events or, when useIn3D is set, from Unity mouse events. Entering
 * restarts the animator's object and plays "In" either at once or after delay seconds. It also
 * sizes the content: after a short realtime wait the text width is checked, and the LayoutElement
 * is enabled only when the text is wider than the manager's preferredWidth. Exiting cancels a
 * pending delayed show and plays "Out". Start must run first, because it finds the Animator and
 * TooltipManager above tooltipRect that everything else uses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Michsky.MUIP;

public class TooltipObject : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [HeaderAttribute("Resources")]
    public GameObject tooltipRect;

    [HeaderAttribute("Settings")]
    public float delay = 0;
    public bool forceToUpdate = false;
    public bool useIn3D = true;
    TooltipManager tpManager;

    [HideInInspector] public Animator tooltipAnimator;

    [HeaderAttribute("Show Tool Tip")]
    public bool Show = true;

    void Start()
    {
        tooltipAnimator = tooltipRect.GetComponentInParent<Animator>();
        tpManager = tooltipRect.GetComponentInParent<TooltipManager>();
    }

    void ProcessEnter()
    {
        if (tooltipRect == null || !Show)
            return;

        tpManager.allowUpdating = true;
        CheckForContentWidth();
        StopCoroutine("DisableAnimator");
        // Turning the animator's object off and on again restarts it before the new animation is
        // played.
        tooltipAnimator.gameObject.SetActive(false);
        tooltipAnimator.gameObject.SetActive(true);

        if (delay == 0)
        {
            tooltipAnimator.Play("In");
        }

        else
        {
            StartCoroutine("ShowTooltip");
        }

        if (forceToUpdate == true)
        {
            StartCoroutine("UpdateLayoutPosition");
        }
    }

    void ProcessExit()
    {
        if (tooltipRect == null || !Show)
            return;

        if (delay != 0)
        {
            StopCoroutine("ShowTooltip");

            // With a delay, "Out" plays only if "In" had already started; a pointer that leaves
            // early just cancels the pending show.
            if (tooltipAnimator.GetCurrentAnimatorStateInfo(0).IsName("In"))
            {
                tooltipAnimator.Play("Out");
            }
        }

        else
        {
            tooltipAnimator.Play("Out");
        }

        tpManager.allowUpdating = false;
    }

    public void OnPointerEnter(PointerEventData eventData) { ProcessEnter(); }

    public void OnPointerExit(PointerEventData eventData) { ProcessExit(); }

    public void OnMouseEnter()
    {
        if (useIn3D == true)
            ProcessEnter();
    }

    public void OnMouseExit()
    {
        if (useIn3D == true)
            ProcessExit();
    }

    public void CheckForContentWidth()
    {
        LayoutElementCreator();
        StartCoroutine("CalculateContentWidth");
    }

    void LayoutElementCreator()
    {
        tpManager.contentLE = tooltipRect.transform.GetComponentInChildren<LayoutElement>();
        tpManager.contentLE.preferredWidth = tpManager.preferredWidth;
        tpManager.contentLE.enabled = false;
    }

    IEnumerator CalculateContentWidth()
    {
        yield return new WaitForSecondsRealtime(0.05f);

        // The +1 margin: with a preferredWidth of 200, the LayoutElement is enabled only once the
        // text is at least 201 wide.
        if (tooltipRect.transform.GetComponentInChildren<TextMeshProUGUI>().GetComponent<RectTransform>().sizeDelta.x >= tpManager.preferredWidth + 1)
        {
            tpManager.contentLE.enabled = true;
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(tpManager.contentLE.gameObject.GetComponent<RectTransform>());
        tpManager.contentLE.preferredWidth = tpManager.preferredWidth;
    }

    IEnumerator ShowTooltip()
    {
        yield return new WaitForSeconds(delay);
        tooltipAnimator.Play("In");
        StopCoroutine("ShowTooltip");
    }

    IEnumerator UpdateLayoutPosition()
    {
        yield return new WaitForSecondsRealtime(0.05f);
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltipAnimator.gameObject.GetComponent<RectTransform>());
    }
}
