/*
 * Escape toggles a panel, freeing the cursor while it shows and locking it again on hide; Exit
 * quits the application.
 */
using UnityEngine;

public class DemoHandler : MonoBehaviour
{
    public GameObject Panel;
    /// <summary>
    /// Starts false, so the first Escape press opens the panel.
    /// </summary>
    bool isOpen;

    public void Exit() {
        Application.Quit();
    }

    void Update() {
        //Esc button for opening and closing panel
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if(isOpen == false) {
                isOpen = true;
                Panel.SetActive(true);    //Show panel
                Cursor.lockState = CursorLockMode.None;
            } else {
                isOpen = false;
                Panel.SetActive(false);
                Cursor.lockState = CursorLockMode.Locked;
            }
        }
    }
}
