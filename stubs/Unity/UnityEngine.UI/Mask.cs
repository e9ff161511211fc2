// Stand-in of the Unity engine's UI Mask: it only marks the rectangle that clips its children; it
// clips nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}
