using System.Collections.Generic;

namespace ChartAndGraph
{
    /// <summary>
    /// A radar chart: each category (a player) has a value on each group (an axis).
    /// </summary>
    public class RadarChart : AnyChart
    {
        readonly RadarData data = new RadarData();
        public RadarData DataSource { get { return data; } }
    }

    /// <summary>
    /// The values of a radar chart. A category's values are drawn against its max value: the one set
    /// for it, else the largest value of the chart.
    /// </summary>
    public class RadarData
    {
        readonly Dictionary<string, Dictionary<string, double>> values = new Dictionary<string, Dictionary<string, double>>();
        readonly Dictionary<string, double> maxValues = new Dictionary<string, double>();

        public void SetValue(string category, string group, double value)
        {
            Dictionary<string, double> groups;
            if (!values.TryGetValue(category, out groups))
                values[category] = groups = new Dictionary<string, double>();
            groups[group] = value;
        }

        public double GetValue(string category, string group)
        {
            Dictionary<string, double> groups;
            double value;
            return values.TryGetValue(category, out groups) && groups.TryGetValue(group, out value) ? value : 0.0;
        }

        public void SetCategoryMaxValue(string category, double maxValue)
        {
            maxValues[category] = maxValue;
        }

        public double GetCategoryMaxValue(string category)
        {
            double max;
            if (maxValues.TryGetValue(category, out max))
                return max;
            max = 0.0;
            foreach (Dictionary<string, double> groups in values.Values)
                foreach (double value in groups.Values)
                    if (value > max)
                        max = value;
            return max;
        }
    }
}
