/*
 * Plays the reset button's animation once, on the first frame the game manager's step equals
 * FinalGameManagerStep. With Run set to false, once starts true and the animation never plays.
 */
using UnityEngine;

public class ShowResetExpriment : MonoBehaviour
{
    [Header("GameManager")]
    public GameSteps GameManager;
    public int FinalGameManagerStep;
    [Header("RunScript")]
    public bool Run = true;
    [Header("Animator")]
    public Animator ResetButton;
    private bool once = false;

    void Start()
    {
        once = !Run;

    }

    void Update()
    {
        if (!once && GameManager.GameManag == FinalGameManagerStep)
        {
            once = true;
            ResetButton.Play("ResetExperimentMainButton");
        }
    }
}
