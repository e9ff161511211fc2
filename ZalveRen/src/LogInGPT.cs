using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public class LogInGPT : MonoBehaviour
{
    public TMP_InputField usernameField;
    public TMP_InputField passwordField;

    private string secretKey = "YourSecretKey";
    private string addScoreURL = "https://school-server.example/sqlconnect/loginGPT.php?";

    public void LoginButtonClicked()
    {
        StartCoroutine(Login());
    }

    IEnumerator Login()
    {
        string username = usernameField.text;
        string password = passwordField.text;

        string hashedPassword = MD5Hash(password);

        WWWForm form = new WWWForm();
        form.AddField("username", username);
        form.AddField("password", hashedPassword);

        WWW www = new WWW(addScoreURL, form);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("Error: " + www.error);
        }
        else
        {
            if (www.text == "exists")
            {
                Debug.Log("User exists!");
            }
            else if (www.text == "wrong_password")
            {
                Debug.Log("Wrong password!");
            }
            else
            {
                Debug.Log("User does not exist!");
            }
        }
        www.Dispose();
    }

    string MD5Hash(string input)
    {
        using (MD5 md5 = MD5.Create())
        {
            // The key is appended to the password before UTF-8 encoding, so the same password
            // always yields the same hash.
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input + secretKey);
            byte[] hashBytes = md5.ComputeHash(inputBytes);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                // X2 writes two uppercase hex digits per byte, so the 16-byte MD5 digest becomes a
                // 32-character string.
                sb.Append(hashBytes[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
