/*
 * Spins rotationTransform every frame by eulerAngles degrees per second around its own local axes.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    [SerializeField] private Vector3 eulerAngles;
    [SerializeField] private Transform rotationTransform;

    private void Update()
    {
        rotationTransform.Rotate(eulerAngles * Time.deltaTime, Space.Self);
    }
}
