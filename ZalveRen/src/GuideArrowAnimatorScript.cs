/*
 * Bobs the arrow up and down forever with a DOTween yoyo move, and each frame rescales it from the
 * main camera's field of view so it grows as the view widens.
 */
using DG.Tweening;
using UnityEngine;

public class GuideArrowAnimatorScript : MonoBehaviour
{
    public float Amount = 5;
    public float Duration = 5;
    [Range(0,2)]
    public float Scale = 1;
    public float MinCameraZoomFov = 15;
    public float MaxCameraZoomFov = 65;
    private Vector3 HalfScale;
    private Vector3 OriginalScale;

    void Start()
    {
        OriginalScale = transform.localScale;
        HalfScale = transform.localScale * 0.5f;
        transform
            .DOMoveY(transform.position.y - Amount, Duration)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.InOutSine);
    }

    private void Update()
    {
        // Maps field of view onto 0..1 between the zoom limits; with defaults, 40 gives t = (40 -
        // 15) / 50 = 0.5.
        float t = (Camera.main.fieldOfView - MinCameraZoomFov) / (MaxCameraZoomFov - MinCameraZoomFov);
        Vector3 newScale = transform.localScale;
        newScale = OriginalScale * Scale;
        // Lerp clamps t, so Scale stays within 0.5..1.5; t = 0.5 gives 1, and it is applied on the
        // next frame.
        Scale = Mathf.Lerp(0.5f, 1.5f, t);
        transform.localScale = newScale;
    }
}
