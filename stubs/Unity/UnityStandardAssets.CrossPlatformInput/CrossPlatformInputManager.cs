// Stand-in of the Standard Assets' CrossPlatformInputManager: on the desktop it reads the engine's
// Input, as the asset's standalone input does.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
    }
}
