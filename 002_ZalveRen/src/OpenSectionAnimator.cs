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
    /// Cards are appended on each call and the list is never cleared, so repeated calls animate the
    /// same cards again.
    /// </summary>
    public void PlayCardsAnimations()
    {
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
            // Each card waits before it appears, so card n shows after about n × 0.1 s by default.
            yield return new WaitForSeconds(TimeToWaitBetweenCards);
            Card.gameObject.SetActive(true);
            Card.DOScale(new Vector3(1, 1, 1), AnimationTime).SetEase(Ease.Linear);
        }
    }

}
