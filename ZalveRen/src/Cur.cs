/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class Cur : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
