/*
 * Starts a pipette's pour animation when it touches a dish that has not yet received a drop. The
 * Animator stays disabled until that contact. The trigger name is chosen from the dish number, and
 * startCollision blocks new pours until DisableAnimator clears it.
 */
using UnityEngine;

public class Pipette : MonoBehaviour
{
    [SerializeField]
    private int PipetteNumber;
    Animator animator;
    bool startCollision;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        animator.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        PetriDish petri = collision.transform.GetComponent<PetriDish>();
        if (petri == null)
            return;

        if (petri.GetStepStarted()) return;
        if (startCollision) return;
        startCollision = true;

        int PetriNumber = petri.GetDishNumber();
        animator.enabled = true;
        animator.SetTrigger(SloutionName(PetriNumber));
    }

    /// <summary>
    /// Dish numbers 1 to 4 map to trigger names, and any other number gives an empty name.
    /// </summary>
    private string SloutionName(int number)
    {
        switch (number)
        {
            case 1: return "zi";
            case 2: return "co";
            case 3: return "mg";
            case 4: return "ir";
            default: return "";
        }
    }

    public int GetPiptteNumber() => PipetteNumber;
    private void DisableAnimator()
    {
        animator.enabled = false;
        startCollision = false;
    }
}
