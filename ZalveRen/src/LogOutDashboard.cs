/*
 * Ends the DBManager session and loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogOutDashboard : MonoBehaviour
{
    public void Endsession()
    {
        DBManager.LogOut();
        SceneManager.LoadScene(0);
    }
}
