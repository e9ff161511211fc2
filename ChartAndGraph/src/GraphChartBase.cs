using System;
using UnityEngine;
using UnityEngine.Events;

namespace ChartAndGraph
{
    /// <summary>
    /// A graph: categories of points in graph space, shown on a rectangle of widthRatio by heightRatio
    /// local units whose lower left corner is the chart's transform.
    /// </summary>
    abstract public class GraphChartBase : AxisChart
    {
        public class GraphEventArgs
        {
            public GraphEventArgs(int index, string category, DoubleVector2 value)
            {
                Index = index;
                Category = category;
                Value = value;
            }
            public int Index { get; private set; }
            public string Category { get; private set; }
            public DoubleVector2 Value { get; private set; }
        }

        [Serializable]
        public class GraphEvent : UnityEvent<GraphEventArgs> { }

        /// <summary>Raised when a point of the graph is clicked.</summary>
        public GraphEvent PointClicked = new GraphEvent();

        public float widthRatio = 800f, heightRatio = 400f;

        readonly GraphData data = new GraphData();
        public GraphData DataSource { get { return data; } }

        /// <summary>Maps a world position into graph space.</summary>
        public void PointToClient(Vector3 worldSpacePosition, out double x, out double y)
        {
            Vector3 local = transform.InverseTransformPoint(worldSpacePosition);
            x = data.HorizontalViewOrigin + local.x / widthRatio * data.HorizontalViewSize;
            y = data.VerticalViewOrigin + local.y / heightRatio * data.VerticalViewSize;
        }

        /// <summary>The player clicks the point at index in the category: PointClicked is raised.</summary>
        public void ClickPoint(string category, int index)
        {
            GraphData.CategoryData points = data.GetCategory(category);
            if (points == null)
                throw new ArgumentException("No category named " + category, "category");
            PointClicked.Invoke(new GraphEventArgs(index, category, points.Points[index]));
        }
    }
}
