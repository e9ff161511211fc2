// Stand-in of the Unity engine's EventSystems: the event system, its input module and the UI base class.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem currentSystem;
        public static EventSystem current { get { return currentSystem != null ? currentSystem : (currentSystem = FindObjectOfType<EventSystem>()); } set { currentSystem = value; } }
        public GameObject currentSelectedGameObject { get; private set; }
        public GameObject firstSelectedGameObject;
        public bool sendNavigationEvents = true;
        /// <summary>Set by the driver when the pointer is over a UI element.</summary>
        public static bool PointerOverUI;

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        public bool IsPointerOverGameObject() { return PointerOverUI; }
        public bool IsPointerOverGameObject(int pointerId) { return PointerOverUI; }
        void OnEnable() { if (currentSystem == null) currentSystem = this; }
        void OnDisable() { if (currentSystem == this) currentSystem = null; }
        /// <summary>Every active UI graphic that takes raycasts under the pointer (Overlay canvases: world units are
        /// pixels), topmost (last in the hierarchy) first; an ICanvasRaycastFilter on the object can refuse the point.</summary>
        public void RaycastAll(PointerEventData eventData, System.Collections.Generic.List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var graphics = FindObjectsOfType<UnityEngine.UI.Graphic>();
            for (int i = graphics.Length - 1; i >= 0; i--)
            {
                var g = graphics[i];
                if (!g.isActiveAndEnabled || !g.raycastTarget || g.rectTransform == null) continue;
                if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position)) continue;
                bool valid = true;
                foreach (var filter in g.GetComponents<ICanvasRaycastFilter>())
                    if (!(filter is Behaviour b && !b.isActiveAndEnabled) && !filter.IsRaycastLocationValid(eventData.position, null)) valid = false;
                if (valid) raycastResults.Add(new RaycastResult { gameObject = g.gameObject, screenPosition = eventData.position });
            }
        }
    }

    public abstract class BaseInputModule : UIBehaviour { }

    public class StandaloneInputModule : BaseInputModule
    {
        public bool forceModuleActive;
    }
}
