using UnityEngine;

/// <summary>
/// Mouse events only reach this script if this object has a Collider.
/// </summary>
public class OutLineManagerS : MonoBehaviour
{
    Outline1 HightLight;
    // Start is called before the first frame update
    void Start()
    {
        // Searches this object and its active children; if no Outline1 is found, the mouse
        // handlers throw.
        HightLight = GetComponentInChildren<Outline1>();
    }

    void OnMouseOver()
    {
        HightLight.enabled = true;
    }
    void OnMouseExit()
    {
        HightLight.enabled = false;
    }
    
}
