// Stand-in of the Unity engine's ICanvasRaycastFilter: a component that decides whether a UI raycast at
// a screen point counts on its object (EventSystem.RaycastAll asks it).
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
