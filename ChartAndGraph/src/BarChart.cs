using System.Collections.Generic;
using UnityEngine;

namespace ChartAndGraph
{
    /// <summary>
    /// A bar chart: groups stand GroupSeperation apart along the chart's x axis, and within a group
    /// the categories' bars stand BarSeperation apart, from the chart's transform.
    /// </summary>
    public class BarChart : AxisChart
    {
        public float BarSeperation = 10f, GroupSeperation = 30f;

        readonly BarData data = new BarData();
        public BarData DataSource { get { return data; } }

        /// <summary>The world position at the foot of the bar; false when the category or group is unknown.</summary>
        public bool GetBarTrackPosition(string category, string group, out Vector3 trackPosition)
        {
            int c = data.IndexOfCategory(category), g = data.IndexOfGroup(group);
            trackPosition = Vector3.zero;
            if (c < 0 || g < 0)
                return false;
            trackPosition = transform.TransformPoint(new Vector3(g * GroupSeperation + c * BarSeperation, 0f, 0f));
            return true;
        }
    }

    /// <summary>
    /// The categories and groups of a bar chart, in the order they were added.
    /// </summary>
    public class BarData
    {
        readonly List<string> categories = new List<string>();
        readonly List<string> groups = new List<string>();

        public int TotalCategories { get { return categories.Count; } }
        public int TotalGroups { get { return groups.Count; } }

        public void AddCategory(string name) { categories.Add(name); }
        public void AddGroup(string name) { groups.Add(name); }
        public string GetCategoryName(int index) { return categories[index]; }
        public string GetGroupName(int index) { return groups[index]; }
        internal int IndexOfCategory(string name) { return categories.IndexOf(name); }
        internal int IndexOfGroup(string name) { return groups.IndexOf(name); }
    }
}
