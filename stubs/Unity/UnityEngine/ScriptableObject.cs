// Stand-in of the Unity engine's ScriptableObject: a data asset that lives outside any scene.
namespace UnityEngine
{
    public class ScriptableObject : Object { }
}
