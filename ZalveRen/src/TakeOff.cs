/*
 * Moves the object to newpos on one click and back to its start position on the next, and sets
 * iamoff while it is moved away.
 */
using UnityEngine;

public class TakeOff : MonoBehaviour
{
    public Vector3 newpos;
    private Vector3 mypos;
    bool mod = true;
    public bool iamoff = false;
    public int DontCloseAtStep = -1;

    // Start is called before the first frame update
    void Start()
    {
        mypos = GetComponent<Transform>().position;
    }

    void OnMouseDown()
    {
        if (mod)
        {
            transform.position = newpos;
            mod = false;
            iamoff = true;
        }
        else
        {
            // Putting it back is refused while the experiment step manager reports being at
            // DontCloseAtStep.
            if (ExperimentStepManager.Instance.At(DontCloseAtStep))
            {
                return;
            }

            transform.position = mypos;
            mod = true;
            iamoff = false;
        }
    }
}
