// Stand-in of the Unity engine's editor Gizmos: it keeps the colour set and draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
