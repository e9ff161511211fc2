// Stand-in of the Unity engine's ScrollRect: it keeps its scroll position (0 bottom, 1 top, clamped as
// a Clamped scroll view keeps it); nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        float vertical = 1f;
        public float verticalNormalizedPosition { get { return vertical; } set { vertical = Mathf.Clamp01(value); } }
    }
}
