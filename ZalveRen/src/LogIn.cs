using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Logs in by POSTing the entered name and password. On an "exists" reply it stores the returned
/// username and loads the dashboard.
/// </summary>
public class LogIn : MonoBehaviour
{
    public TMP_InputField userInputField;
    public TMP_InputField passFieldLogIn;
    public Button submitButtonLogIn;
    public levelloadMain Dashboard;
    public GameObject ER1;
    public GameObject ER2;
    public Image submitButtonLogInImage;

    void Update()
    {
        // Tab switches focus between the two fields and does nothing when neither has focus.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (userInputField.isFocused)
            {
                passFieldLogIn.Select();
                passFieldLogIn.ActivateInputField();
            }
            else if (passFieldLogIn.isFocused)
            {
                userInputField.Select();
                userInputField.ActivateInputField();
            }
        }

        // Check if the Enter key is pressed
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            // Check if both input fields have at least 3 characters
            if (userInputField.text.Length >= 3 && passFieldLogIn.text.Length >= 3)
            {
                // This is the same 3-character minimum that VerifyInputs1 uses to enable the
                // button.
                CallLogIn();
            }
        }
    }
    public void CallLogIn()
    {
        StartCoroutine(LoginPlayer());
    }

    IEnumerator LoginPlayer()
    {
        // Create a form and add the username & pin code fields and their values
        WWWForm form = new WWWForm();
        form.AddField("userInput", userInputField.text);
        form.AddField("Password", passFieldLogIn.text);

        // Start a Post Web Request, passing the address of my PHP file and the form
        using (UnityWebRequest wwwR = UnityWebRequest.Post("https://school-server.example/sqlconnect/login.php", form))
        {
            yield return wwwR.SendWebRequest();
            // Show an error and stop execution if there was an error
            if (wwwR.result != UnityWebRequest.Result.Success)
            {
                Debug.Log("Error: " + wwwR.error);
                yield break;
            }

            // The PHP file can send back text, so we can check and see what it replied with
            // When logging in successfully, my PHP script sends "exists"
            string[] tokens = wwwR.downloadHandler.text.Split('|');

            // A success reply has the form "exists|name", and the name is taken from tokens[1].
            if (tokens[0] == "exists")
            {
                ER1.SetActive(false);
                ER2.SetActive(false);
                Debug.Log("User logged in successfully");

                // Set the current user and go to the game scene
                DBManager.username = tokens[1];

                Dashboard.LoadLeve1(1); // level 1 is for the home page, level 0 is for the main game scene
            }
            else if (wwwR.downloadHandler.text == "wrong_password") // Assuming server sends "wrong_password" for incorrect password
            {
                // Here the whole reply is compared, not just tokens[0].
                Debug.Log("Wrong password");
                ER2.SetActive(false);
                // Because ER2 is hidden first, ER1 and ER2 are never shown at the same time.
                if (ER2.active == false && ER1.active == false)
                {
                    ER1.SetActive(true);
                }
                

            }
            else // User doesn't exist
            {
                Debug.Log("User doesn't exist");
                ER1.SetActive(false);
                if (ER1.active == false && ER2.active == false)
                {
                    ER2.SetActive(true);
                }
            }
        }
    }

    public void VerifyInputs1()
    {
        // Enables the button only when both fields hold at least 3 characters.
        submitButtonLogIn.interactable = userInputField.text.Length >= 3 && passFieldLogIn.text.Length >= 3;

        submitButtonLogInImage.raycastTarget = true;
    }
}
