using UnityEngine;
/// <summary>
/// Mouse events only reach this script if this object has a Collider.
/// </summary>
public class OutLineManager : MonoBehaviour
{
    Outline HightLight;
    // Start is called before the first frame update
    void Start()
    {
        // Searches this object and its active children; if no Outline is found, the mouse handlers
        // throw.
        HightLight = GetComponentInChildren<Outline>();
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
