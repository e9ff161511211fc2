/*
 * Each LateUpdate aligns this object's facing with target's forward direction.
 */
using UnityEngine;

public class UIlookAt : MonoBehaviour
{
    public Transform target;
    private void LateUpdate()
    {
        transform.LookAt(target);

        transform.forward = target.forward;
    }
}
