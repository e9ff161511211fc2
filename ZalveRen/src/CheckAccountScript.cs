/*
 * When a user is logged in, shows DBManager's username in ProfileName with its first character
 * made upper case, once at Start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CheckAccountScript : MonoBehaviour
{
    public TMP_Text ProfileName;

    void Start()
    {
        if (DBManager.LoggedIn)
        {
            ProfileName.text = DBManager.username;
            string currentText = ProfileName.text;
            currentText = char.ToUpper(currentText[0]) + currentText.Substring(1);
            ProfileName.text = currentText;
        }
    }
}
