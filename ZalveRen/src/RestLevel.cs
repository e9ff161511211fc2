/*
 * Reloads the active scene by its build index, restarting it from its initial state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestLevel : MonoBehaviour
{
    public void ResetScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
