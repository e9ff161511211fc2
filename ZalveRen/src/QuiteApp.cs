/*
 * Button handler that quits the player; in the editor Application.Quit does nothing.
 */
using UnityEngine;

public class QuiteApp : MonoBehaviour
{
    public void OnQuiteButtonClicked()
    {
        Application.Quit();
    }
}
