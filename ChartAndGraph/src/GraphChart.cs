using System;
using System.Collections.Generic;
using System.Globalization;

namespace ChartAndGraph
{
    /// <summary>
    /// The graph chart of a canvas: its axis labels are made by FormatNumber and FormatDate, through
    /// the custom formats when they are set; its horizontal axis may be divided at custom values.
    /// </summary>
    public class GraphChart : GraphChartBase
    {
        public Func<double, int, string> CustomNumberFormat;
        public Func<DateTime, string> CustomDateTimeFormat;

        readonly List<double> horizontalDivisions = new List<double>();
        public IList<double> HorizontalCustomDivisions { get { return horizontalDivisions.AsReadOnly(); } }

        public void ClearHorizontalCustomDivisions()
        {
            horizontalDivisions.Clear();
        }

        public void AddHorizontalAxisDivision(double value)
        {
            horizontalDivisions.Add(value);
        }

        public string FormatNumber(double value, int fractionDigits)
        {
            if (CustomNumberFormat != null)
                return CustomNumberFormat(value, fractionDigits);
            return Math.Round(value, fractionDigits).ToString(CultureInfo.InvariantCulture);
        }

        public string FormatDate(DateTime date)
        {
            if (CustomDateTimeFormat != null)
                return CustomDateTimeFormat(date);
            return date.ToString("d", CultureInfo.InvariantCulture);
        }
    }
}
