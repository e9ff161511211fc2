// Stand-in of the Unity engine's ScrollRect: it keeps its scroll position (0 bottom, 1 top, clamped as
// a Clamped scroll view keeps it) and fires onValueChanged when it moves; nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        float horizontal, vertical = 1f;

        public float verticalNormalizedPosition
        {
            get { return vertical; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == vertical) return;
                vertical = v;
                onValueChanged.Invoke(new Vector2(horizontal, vertical));
            }
        }
    }
}
