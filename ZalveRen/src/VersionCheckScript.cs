/*
 * Posts an empty form to the version endpoint when CallCheckVerision is called, and on success
 * logs the whole reply and then each newline-separated line; nothing is stored or compared.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class VersionCheckScript : MonoBehaviour
{
    public void CallCheckVerision()
    {
        StartCoroutine(CheckVerision());
    }

    IEnumerator CheckVerision()
    {
        WWWForm form = new WWWForm();

        using (UnityWebRequest wwwR = UnityWebRequest.Post("https://school-server.example/sqlconnect/ExpVersion.php", form))
        {
            yield return wwwR.SendWebRequest();

            if (wwwR.result != UnityWebRequest.Result.Success)
            {
                Debug.Log("Error: " + wwwR.error);
                yield break;
            }

            // The PHP file can send back text, so we can check and see what it replied with
            Debug.Log("Response: " + wwwR.downloadHandler.text);
            ParseResponse(wwwR.downloadHandler.text);
        }
    }

    private void ParseResponse(string response)
    {
        // Splitting only on newline keeps a trailing carriage return on each record of a CRLF
        // reply, and a final newline yields an empty last record.
        string[] records = response.Split('\n');
        foreach (string record in records)
        {
            Debug.Log(record);
        }
    }
}
