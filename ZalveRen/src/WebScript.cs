/*
 * Start runs as a coroutine that sends one GET request, logs the reply body, then disposes the
 * request.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class WebScript : MonoBehaviour
{
    IEnumerator Start()
    {
        UnityWebRequest request = UnityWebRequest.Get("https://school-server.example/sqlconnect/webscript.php");
        yield return request.SendWebRequest();
        Debug.Log(request.downloadHandler.text);
        request.Dispose();
    }
}
