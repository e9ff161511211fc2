// Stand-in of the LiquidVolumeFX asset's LiquidVolume, the liquid drawn in a container: it keeps its
// level and colour as the scripts set them; nothing is drawn.
using UnityEngine;

namespace LiquidVolumeFX
{
    public class LiquidVolume : MonoBehaviour
    {
        /// <summary>The liquid's height in its container, 0 (empty) to 1 (full).</summary>
        public float level = 0.5f;
        public Color liquidColor1 = new Color(0f, 1f, 0f, 0.1f);
    }
}
