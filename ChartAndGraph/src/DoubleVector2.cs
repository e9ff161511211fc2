namespace ChartAndGraph
{
    /// <summary>
    /// A point of a graph in graph space, in doubles so dates (seconds since 1970) keep their precision.
    /// </summary>
    public struct DoubleVector2
    {
        public double x;
        public double y;

        public DoubleVector2(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
