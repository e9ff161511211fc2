using UnityEngine;

public class Hover : MonoBehaviour
{
    [SerializeField] private Vector3 hoverVector;
    [SerializeField] private Transform hoverTransform;

    private Vector3 startPos;

    /// <summary>
    /// Cached in Awake so the bob centres on the position set in the scene.
    /// </summary>
    private void Awake()
    {
        //cache the starting position of the transform.
        startPos = hoverTransform.localPosition;
    }

    /// <summary>
    /// Sin spans -1 to 1, so the object swings up to hoverVector either side, one cycle per 6.28
    /// seconds.
    /// </summary>
    private void Update()
    {
        //use sin to translate an object's position.
        hoverTransform.localPosition = startPos + hoverVector * Mathf.Sin(Time.time);
    }
}
