/*
 * Each click toggles the fire effect, flipping state between 0 and 1 and mirroring it in
 * IsFireActive, unless stop_action blocks clicks.
 */
using UnityEngine;

public class StartFire : MonoBehaviour
{
    public GameObject FirePS;
    public int state = 0;
    public bool IsFireActive = false;
    public bool stop_action = false;

    private void OnMouseDown()
    {
        if(stop_action == true)
        {
            return;
        }

        // If state holds any other value, clicks do nothing.
        if(state == 0)
        {
            FirePS.SetActive(true);
            state += 1;
            IsFireActive = true;
        }
        else if(state == 1)
        {
            FirePS.SetActive(false);
            state -= 1;
            IsFireActive = false;
        }
    }
}
