using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartAndGraph
{
    /// <summary>
    /// A pyramid chart: stacked categories, each as tall as its height ratio against the others'.
    /// </summary>
    public class PyramidChart : AnyChart
    {
        readonly PyramidData data = new PyramidData();
        public PyramidData DataSource { get { return data; } }
    }

    /// <summary>
    /// The categories of a pyramid chart, each with its material, texts, shape and place.
    /// </summary>
    public class PyramidData
    {
        public class CategoryData
        {
            public ChartDynamicMaterial Material;
            public string Title, Text;
            public Sprite Image;
            public float Alpha, HeightRatio, LeftSlope, RightSlope, PositionBlend, Scale, ShiftX, ShiftY;
        }

        readonly Dictionary<string, CategoryData> categories = new Dictionary<string, CategoryData>();

        /// <summary>The category's data, or null when no category has that name.</summary>
        public CategoryData GetCategory(string name)
        {
            CategoryData data;
            return categories.TryGetValue(name, out data) ? data : null;
        }

        public void AddCategory(string name, ChartDynamicMaterial material, string title, string text, Sprite image,
            float alpha, float heightRatio, float leftSlope, float rightSlope, float positionBlend, float scale,
            float shiftX, float shiftY)
        {
            if (categories.ContainsKey(name))
                throw new ArgumentException("A category named " + name + " already exists", "name");
            categories[name] = new CategoryData
            {
                Material = material, Title = title, Text = text, Image = image, Alpha = alpha,
                HeightRatio = heightRatio, LeftSlope = leftSlope, RightSlope = rightSlope,
                PositionBlend = positionBlend, Scale = scale, ShiftX = shiftX, ShiftY = shiftY
            };
        }

        public void SetCategoryHeightRatio(string name, float heightRatio)
        {
            CategoryData data = GetCategory(name);
            if (data == null)
                throw new ArgumentException("No category named " + name, "name");
            data.HeightRatio = heightRatio;
        }
    }
}
