using System;

namespace ChartAndGraph
{
    /// <summary>
    /// Dates on a chart axis are kept as numbers: seconds since 1 January 1970.
    /// </summary>
    public static class ChartDateUtility
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        public static double DateToValue(DateTime date)
        {
            return (date - Epoch).TotalSeconds;
        }

        public static DateTime ValueToDate(double value)
        {
            return Epoch.AddSeconds(value);
        }
    }
}
