using UnityEngine;
using UnityEngine.EventSystems;


public class EventSystemChecker : MonoBehaviour
{
    /// <summary>
    /// Runs in Awake so an EventSystem exists before other scripts' Start; without one, UI receives
    /// no pointer or key input.
    /// </summary>
    void Awake()
    {
        // Look for an EventSystem which already exists in the scene
        if (!FindObjectOfType<EventSystem>())
        {
            // Create a EventSystem
            GameObject EventSystem = new GameObject("EventSystem");

            // Attach the EventSystem component
            EventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();

            // Attach the StandaloneInputModule component, which analyzes input from Input Manager
            EventSystem.AddComponent<StandaloneInputModule>().forceModuleActive = true;
        }
    }
}
