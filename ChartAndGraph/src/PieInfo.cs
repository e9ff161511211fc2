using UnityEngine;

namespace ChartAndGraph
{
    /// <summary>
    /// Set by the pie chart on each slice it makes: the slice and the category it shows.
    /// </summary>
    public class PieInfo : MonoBehaviour
    {
        public PieChart.PieObject pieObject;
        public string Category;
    }
}
