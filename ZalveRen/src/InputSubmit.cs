using UnityEngine;
using UnityEngine.UI;

public class InputSubmit : MonoBehaviour
{
    public Button submitButton; // Reference to the submit button

    // Call this function to invoke the submit button's onClick event from code
    public void InvokeSubmitButton()
    {
        // Runs the button's listeners directly, without going through its interactable state.
        submitButton.onClick.Invoke();
    }
}
