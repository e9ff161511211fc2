// Stand-in of the Unity engine's Scrollbar: it keeps its value (0 to 1); nothing is drawn.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        float current;
        public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
    }
}
