/*
 * Reveals a section's child cards one by one, each growing from StartScale to full size with a
 * linear DOTween scale.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class OpenSectionAnimator : MonoBehaviour
{
    [Range(0.0f, 1.0f)]
    public float StartScale = 0.5f;
    public float TimeToWaitBetweenCards = 0.1f;
    public float AnimationTime = 0.3f;
    List<RectTransform> Cards = new List<RectTransform>();
    /// <summary>
    /// Each call stops the running card animation and fills the list afresh, so a section opened
    /// again animates each card once.
    /// </summary>
    public void PlayCardsAnimations()
    {
        StopAllCoroutines();
        Cards.Clear();
        // Only direct children count as cards; each needs a RectTransform, and all are hidden
        // before the reveal starts.
        foreach (Transform Card in transform)
        {
            Card.gameObject.SetActive(false);
            RectTransform CardTransform = Card.GetComponent<RectTransform>();

            CardTransform.localScale = new Vector3(StartScale, StartScale, StartScale);
            Cards.Add(CardTransform);
        }

        StartCoroutine(DoOpenSectionCardsAnim());
    }

    IEnumerator DoOpenSectionCardsAnim()
    {
        foreach (RectTransform Card in Cards)
        {
            // The wait comes before each card, so with the defaults the first card shows at 0.1 s
            // and the fifth at 0.5 s.
            yield return new WaitForSeconds(TimeToWaitBetweenCards);
            Card.gameObject.SetActive(true);
            Card.DOScale(new Vector3(1, 1, 1), AnimationTime).SetEase(Ease.Linear);
        }
    }

}
