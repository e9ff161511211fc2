// Stand-in of URP's UniversalRenderPipelineAsset: keeps its anti-aliasing (MSAA) sample count.
namespace UnityEngine.Rendering.Universal
{
    public class UniversalRenderPipelineAsset : RenderPipelineAsset
    {
        int samples = 4;
        /// <summary>1, 2, 4 or 8 samples; other counts are rounded down to one of them, as URP does.</summary>
        public int msaaSampleCount
        {
            get { return samples; }
            set { samples = value >= 8 ? 8 : value >= 4 ? 4 : value >= 2 ? 2 : 1; }
        }
    }
}
