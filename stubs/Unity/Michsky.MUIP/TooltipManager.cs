// Stand-in of the Modern UI Pack (MUIP) asset's TooltipManager, the canvas part that carries the shown
// tooltip: it keeps whether it follows the pointer and the width cap of the content; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Michsky.MUIP
{
    public class TooltipManager : MonoBehaviour
    {
        public bool allowUpdating = false;
        public LayoutElement contentLE;
        public float preferredWidth = 375f;
    }
}
