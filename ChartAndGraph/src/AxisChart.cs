/*
 * Declares an empty abstract subclass of AnyChart, so only derived classes can be instantiated.
 */
using UnityEngine;


namespace ChartAndGraph
{
    abstract public class AxisChart : AnyChart
    {
    }
}
