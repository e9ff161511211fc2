using UnityEngine;

namespace ChartAndGraph
{
    /// <summary>
    /// Base of every chart of the package. Charts keep the data they are given in their DataSource
    /// and report it back; this stand-in of the package draws nothing.
    /// </summary>
    abstract public class AnyChart : MonoBehaviour
    {
    }
}
