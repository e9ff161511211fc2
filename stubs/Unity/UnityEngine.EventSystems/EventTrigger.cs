// Stand-in of the Unity engine's EventTrigger component: only the type, that scripts name.
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour { }
}
