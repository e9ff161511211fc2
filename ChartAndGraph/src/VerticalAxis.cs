using UnityEngine;
using UnityEngine.UI;

namespace ChartAndGraph
{
    /// <summary>
    /// The vertical axis of a chart, on the chart's object: its main and sub divisions.
    /// </summary>
    public class VerticalAxis : MonoBehaviour
    {
        public ChartDivisionInfo MainDivisions = new ChartDivisionInfo();
        public ChartDivisionInfo SubDivisions = new ChartDivisionInfo();
    }

    /// <summary>
    /// A kind of axis division: the text its labels are made from.
    /// </summary>
    public class ChartDivisionInfo
    {
        public Text TextPrefab;
    }
}
