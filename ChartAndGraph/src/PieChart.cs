using System.Collections.Generic;
using UnityEngine;

namespace ChartAndGraph
{
    /// <summary>
    /// A pie chart: a value per category. Values set with SlideValue move there over the frame clock.
    /// </summary>
    public class PieChart : AnyChart
    {
        /// <summary>A slice as its label sees it: the label stands Direction.Length away from the slice.</summary>
        public class PieObject
        {
            public PieLabel ItemLabel = new PieLabel();
        }

        public class PieLabel
        {
            public LabelDirection Direction = new LabelDirection();
        }

        public class LabelDirection
        {
            public float Length;
        }

        readonly PieData data = new PieData();
        public PieData DataSource { get { return data; } }

        void Update()
        {
            data.Advance(Time.deltaTime);
        }
    }

    /// <summary>
    /// The values of a pie chart's categories. A category is made when it is first given a value.
    /// </summary>
    public class PieData
    {
        class Slide
        {
            public double From, To;
            public float Duration, Elapsed;
        }

        readonly Dictionary<string, double> values = new Dictionary<string, double>();
        readonly Dictionary<string, Slide> slides = new Dictionary<string, Slide>();

        public double GetValue(string category)
        {
            double value;
            return values.TryGetValue(category, out value) ? value : 0.0;
        }

        /// <summary>Sets the value at once, ending any slide of the category.</summary>
        public void SetValue(string category, double value)
        {
            slides.Remove(category);
            values[category] = value;
        }

        /// <summary>Moves the category's value to value, evenly over time seconds.</summary>
        public void SlideValue(string category, double value, float time)
        {
            if (time <= 0f)
            {
                SetValue(category, value);
                return;
            }
            slides[category] = new Slide { From = GetValue(category), To = value, Duration = time };
        }

        internal void Advance(float deltaTime)
        {
            foreach (KeyValuePair<string, Slide> pair in new List<KeyValuePair<string, Slide>>(slides))
            {
                Slide slide = pair.Value;
                slide.Elapsed += deltaTime;
                float t = Mathf.Clamp01(slide.Elapsed / slide.Duration);
                values[pair.Key] = slide.From + (slide.To - slide.From) * t;
                if (t >= 1f)
                    slides.Remove(pair.Key);
            }
        }
    }
}
