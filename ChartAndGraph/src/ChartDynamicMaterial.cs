using UnityEngine;

namespace ChartAndGraph
{
    /// <summary>
    /// The material of a chart item, with the colours it takes when hovered and when selected.
    /// </summary>
    public class ChartDynamicMaterial
    {
        public Material Normal;
        public Color Hover;
        public Color Selected;

        public ChartDynamicMaterial(Material normal, Color hover, Color selected)
        {
            Normal = normal;
            Hover = hover;
            Selected = selected;
        }
    }
}
