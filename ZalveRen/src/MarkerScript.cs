/*
 * Makes the Line object visible when OnLineDrawEvent is called.
 */
using UnityEngine;

public class MarkerScript : MonoBehaviour
{
    public GameObject Line;

    private void OnLineDrawEvent()
    {
        Line.SetActive(true);
    }
}
