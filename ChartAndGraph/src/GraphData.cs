using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartAndGraph
{
    /// <summary>
    /// The data of a graph chart: its categories (series of points) and the range of graph space
    /// the chart shows. A category is made when it is first named.
    /// </summary>
    public class GraphData
    {
        public class CategoryData
        {
            public readonly List<DoubleVector2> Points = new List<DoubleVector2>();
            public Material PointMaterial;
            public double PointSize;
        }

        readonly Dictionary<string, CategoryData> categories = new Dictionary<string, CategoryData>();

        public double HorizontalViewOrigin = 0, HorizontalViewSize = 10;
        public double VerticalViewOrigin = 0, VerticalViewSize = 10;

        /// <summary>Changes between StartBatch and EndBatch are drawn once at EndBatch; nothing is drawn here.</summary>
        public void StartBatch() { }
        public void EndBatch() { }

        /// <summary>The category's data, or null when no category has that name.</summary>
        public CategoryData GetCategory(string category)
        {
            CategoryData data;
            return categories.TryGetValue(category, out data) ? data : null;
        }

        CategoryData Category(string category)
        {
            CategoryData data = GetCategory(category);
            if (data == null)
                categories[category] = data = new CategoryData();
            return data;
        }

        public void ClearCategory(string category)
        {
            Category(category).Points.Clear();
        }

        public void AddPointToCategory(string category, double x, double y)
        {
            Category(category).Points.Add(new DoubleVector2(x, y));
        }

        public void AddPointToCategory(string category, DateTime x, double y)
        {
            AddPointToCategory(category, ChartDateUtility.DateToValue(x), y);
        }

        public void SetCategoryPoint(string category, Material material, double pointSize)
        {
            CategoryData data = Category(category);
            data.PointMaterial = material;
            data.PointSize = pointSize;
        }
    }
}
