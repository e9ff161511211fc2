// Stand-in of the Unity engine's RenderPipelineAsset (UnityEngine.Rendering): the asset a quality level
// renders with; it keeps its settings and draws nothing.
namespace UnityEngine.Rendering
{
    public abstract class RenderPipelineAsset : ScriptableObject { }
}
