/*
 * Captures this object's world position and rotation once, at Start, into public fields.
 */
using UnityEngine;

public class VCposANDrot : MonoBehaviour
{
    public Vector3 Start_pos;
    public Quaternion Start_ros;


    void Start()
    {
        Start_pos = gameObject.GetComponent<Transform>().position;
        Start_ros = gameObject.GetComponent<Transform>().rotation;
    }

   
}
