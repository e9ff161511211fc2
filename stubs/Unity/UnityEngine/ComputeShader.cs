// Stand-in of the Unity engine's ComputeShader: it keeps the textures and values it is given and the
// last dispatch's thread groups, so a test can read them; nothing runs on a GPU.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ComputeShader : Object
    {
        public readonly Dictionary<string, Texture> Textures = new Dictionary<string, Texture>();
        public readonly Dictionary<string, int> Ints = new Dictionary<string, int>();
        /// <summary>The thread groups of the last Dispatch (x, y, z), zero before any.</summary>
        public int[] LastDispatch = new int[3];

        public void SetTexture(int kernelIndex, string name, Texture texture) { Textures[name] = texture; }
        public void SetInt(string name, int val) { Ints[name] = val; }
        public void Dispatch(int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ)
        {
            LastDispatch = new[] { threadGroupsX, threadGroupsY, threadGroupsZ };
        }
    }
}
