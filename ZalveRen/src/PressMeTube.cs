/*
 * Plays one of two tube shake animations, advances the shared step counter and hides gob.
 */
using UnityEngine;

public class PressMeTube : MonoBehaviour
{
    public Animation anim1;
    public GameSteps GS;
    public GameObject gob;
    public void DoWork()
    {
        anim1.Play("Tubeshake");
        GS.GameManag++;
        gob.SetActive(false);
    }
    public void DoWork2()
    {
        anim1.Play("Tubeshake2");
        GS.GameManag++;
        gob.SetActive(false);
    }
}
