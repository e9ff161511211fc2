// Stand-in of the Unity engine's QualitySettings: the quality level, VSync, the render pipeline asset
// and the texture mipmap limit keep what they are set to; nothing is drawn with them.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level = 2;
        static int vSync = 1;

        /// <summary>The project's quality levels, lowest first.</summary>
        public static string[] names = { "Low", "Medium", "High" };
        public static RenderPipelineAsset renderPipeline;
        public static int globalTextureMipmapLimit;

        public static int vSyncCount
        {
            get { return vSync; }
            set { vSync = Mathf.Clamp(value, 0, 4); }
        }

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            if (index >= 0 && index < names.Length) level = index;
        }

        static QualitySettings()
        {
            EngineLoop.ResetHooks += () =>
            {
                level = 2; vSync = 1; renderPipeline = null; globalTextureMipmapLimit = 0;
                names = new[] { "Low", "Medium", "High" };
            };
        }
    }
}
