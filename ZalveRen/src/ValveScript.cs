/*
 * Toggles the valve open or closed on a left-click over it while not Paused. Opening also starts
 * the fused liquid particles. BuretteScript reads Opened and resets both flags after each fill.
 */
using UnityEngine;

public class ValveScript : MonoBehaviour
{
    public bool Paused = true;
    public bool Opened;
    public ParticleSystem FusedLiquid_PS;

    void OnMouseOver()
    {
        if (!Paused && Input.GetMouseButtonDown(0))
        {
            if (!Opened)
            {
                GetComponent<Animation>().Play("ValveOpen");
                FusedLiquid_PS.Play();
                Opened = true;
            }
            else
            {
                GetComponent<Animation>().Play("valveClose");
                Opened = false;
            }
        }
    }
}
