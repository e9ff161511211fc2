// Stand-in of the Unity engine's TrailRenderer: a renderer that keeps its materials; nothing is drawn.
namespace UnityEngine
{
    public class TrailRenderer : Renderer { }
}
