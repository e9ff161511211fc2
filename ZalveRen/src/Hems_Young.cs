/*
 * Each click on this object switches HemsCamera between active and inactive.
 */
using UnityEngine;

public class Hems_Young : MonoBehaviour
{
    public GameObject HemsCamera;

    private void OnMouseDown()
    {
        HemsCamera.SetActive(!HemsCamera.active);
    }
}
