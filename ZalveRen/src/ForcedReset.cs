using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
[RequireComponent(typeof (Image))]
public class ForcedReset : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {
        // if we have the reset button pressed then reload the scene
        if (CrossPlatformInputManager.GetButtonDown("ResetObject"))
        {
            // GetSceneAt(0) is the first currently loaded scene; single-mode loading then unloads
            // every other loaded scene.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
