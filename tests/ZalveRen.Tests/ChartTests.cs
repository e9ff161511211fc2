/*
 * Checks chart feed and demo scripts by building a chart next to a script, letting EngineLoop run
 * the script's frames, then reading back the chart's DataSource, formats, divisions or events.
 * ChartWith and AssertDate are shared setup and comparison helpers. Point values come back as
 * doubles and are turned into dates with ChartDateUtility.ValueToDate, so date checks compare
 * DateTimes within a millisecond. The last two tests call chart APIs directly without a script,
 * covering click events and the exceptions or false results for unknown names and indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChartTests : EngineTest
{
    // A chart object with the script beside it, as a scene holds them.
    static TChart ChartWith<TChart, TScript>() where TChart : Component where TScript : Component
    {
        TChart chart = null;
        EngineLoop.Build(() =>
        {
            chart = Make<TChart>();
            chart.gameObject.AddComponent<TScript>();
        });
        return chart;
    }

    static void AssertDate(DateTime expected, double value)
    {
        // Duration makes the difference absolute, so the value may be up to 1 ms early or late.
        Assert.InRange((ChartDateUtility.ValueToDate(value) - expected).Duration().TotalMilliseconds, 0, 1);
    }

    [Fact]
    public void PieChartFeedSlidesPlayerOneToFiftyOverTenSecondsAndSetsPlayerTwo()
    {
        var pie = ChartWith<PieChart, PieChartFeed>();
        // A linear slide from 10 to 50 over ten seconds passes 30 at five seconds; the final check
        // waits 10.1 s so the slide has finished.
        pie.DataSource.SetValue("Player 1", 10);
        EngineLoop.Run(5f);
        Assert.InRange(pie.DataSource.GetValue("Player 1"), 29.5, 30.5);
        // Player 2 is only expected to lie between 0 and 10.
        Assert.InRange(pie.DataSource.GetValue("Player 2"), 0, 10);
        EngineLoop.Run(5.1f);
        Assert.Equal(50, pie.DataSource.GetValue("Player 1"), 3);
    }

    [Fact]
    public void PyramidFeedAddsTheNewCategoryWithHeightRatioThree()
    {
        Material material = null;
        PyramidChart pyramid = null;
        EngineLoop.Build(() =>
        {
            pyramid = Make<PyramidChart>();
            material = new Material(Shader.Find("Standard"));
            pyramid.gameObject.AddComponent<PyramidFeed>().newCategory = material;
        });
        // One frame lets the feed add the category with its title, text, materials, height ratio 3
        // and left slope 45.
        EngineLoop.Step();
        var category = pyramid.DataSource.GetCategory("New category");
        Assert.Equal(new[] { "New", "and Fresh" }, new[] { category.Title, category.Text });
        Assert.Same(material, category.Material.Normal);
        Assert.Equal(Color.blue, category.Material.Hover);
        Assert.Equal(3f, category.HeightRatio);
        Assert.Equal(45f, category.LeftSlope);
    }

    [Fact]
    public void RadarFeedsSetPlayerOnesValueAndMaxValue()
    {
        var fed = ChartWith<RadarChart, RadarChartFeed>();
        var scaled = ChartWith<RadarChart, RadarMaxValueCategory>();
        // Both feeds set Player 1's value A to 10; only the second raises the category maximum to
        // 20.
        EngineLoop.Step();
        Assert.Equal(10, fed.DataSource.GetValue("Player 1", "A"));
        Assert.Equal(10, fed.DataSource.GetCategoryMaxValue("Player 1"));
        Assert.Equal(10, scaled.DataSource.GetValue("Player 1", "A"));
        Assert.Equal(20, scaled.DataSource.GetCategoryMaxValue("Player 1"));
    }

    [Fact]
    public void TestMonthWeekReplacesPlayerOneWithSixtyMonthlyPoints()
    {
        GraphChart chart = null;
        EngineLoop.Build(() =>
        {
            chart = Make<GraphChart>();
            // This seeded point is expected to be replaced, since the category ends with exactly
            // 60 points.
            chart.DataSource.AddPointToCategory("Player 1", 1, 1);
            Make<TestMonthWeek>().chart = chart;
        });
        EngineLoop.Step();
        var points = chart.DataSource.GetCategory("Player 1").Points;
        Assert.Equal(60, points.Count);
        DateTime first = ChartDateUtility.ValueToDate(points[0].x);
        // The first point is dated within a minute of now, and each later one is a calendar month
        // on, AddMonths(i), with y from 0 to 10.
        Assert.InRange((DateTime.Now - first).TotalMinutes, 0, 1);
        for (int i = 0; i < 60; i++)
        {
            AssertDate(first.AddMonths(i), points[i].x);
            Assert.InRange(points[i].y, 0, 10);
        }
    }

    [Fact]
    public void CustomAxisDivisionsPutsPointsTenDaysApartAndADivisionEachMonth()
    {
        GraphChart chart = null;
        EngineLoop.Build(() =>
        {
            chart = Make<GraphChart>();
            // This earlier division is expected to be gone, since the script leaves exactly 12.
            chart.AddHorizontalAxisDivision(5);
            Make<customAxisDivisions>().chart = chart;
        });
        EngineLoop.Step();
        var points = chart.DataSource.GetCategory("Player 1").Points;
        Assert.Equal(36, points.Count);
        DateTime first = ChartDateUtility.ValueToDate(points[0].x);
        // There are 36 points ten days apart, and the divisions start at the first point and then
        // fall each calendar month after it.
        for (int i = 0; i < 36; i++)
            AssertDate(first.AddDays(i * 10), points[i].x);
        var divisions = chart.HorizontalCustomDivisions;
        Assert.Equal(12, divisions.Count);
        Assert.Equal(points[0].x, divisions[0]);
        for (int i = 0; i < 12; i++)
            AssertDate(first.AddMonths(i), divisions[i]);
    }

    [Fact]
    public void CustomFormatTurnsNumbersIntoThousandsAndDatesIntoMonths()
    {
        GraphChart chart = null;
        EngineLoop.Build(() =>
        {
            chart = Make<GraphChart>();
            Make<CustomFormat>().chart = chart;
        });
        var march = new DateTime(2024, 3, 5);
        // Before the script's first frame the chart uses its own number and date formats.
        Assert.Equal("2500.5", chart.FormatNumber(2500.46, 1));
        Assert.Equal("03/05/2024", chart.FormatDate(march));
        EngineLoop.Step();
        // 999 gives 0K, so values are cut to whole thousands rather than rounded; dates show only
        // the short month name.
        Assert.Equal("2K", chart.FormatNumber(2500.46, 1));
        Assert.Equal("0K", chart.FormatNumber(999, 1));
        Assert.Equal("Mar", chart.FormatDate(march));
    }

    [Fact]
    public void MixedChartsPutsAGraphPointOverEachBarAfterTwoFrames()
    {
        BarChart bar = null;
        GraphChart graph = null;
        EngineLoop.Build(() =>
        {
            bar = Make<BarChart>();
            foreach (var category in new[] { "Red", "Blue" }) bar.DataSource.AddCategory(category);
            foreach (var group in new[] { "A", "B", "C" }) bar.DataSource.AddGroup(group);
            graph = Make<GraphChart>();
            graph.transform.position = new Vector3(-80, 0, 0);
            graph.DataSource.AddPointToCategory("Category1", 9, 9);
            var mixed = Make<MixedCharts>();
            mixed.Bar = bar;
            mixed.Graph = graph;
        });
        // After one frame the graph still has only its seeded point; after the second it holds
        // six, one per bar, ordered by category and then by group.
        EngineLoop.Step();
        Assert.Single(graph.DataSource.GetCategory("Category1").Points);
        EngineLoop.Step();
        var points = graph.DataSource.GetCategory("Category1").Points;
        // Bars stand at x = 30 * group + 10 * category; the graph maps 80 units to 1, from x = -80.
        Assert.Equal(new[] { 1, 1.375, 1.75, 1.125, 1.5, 1.875 }, points.Select(p => Math.Round(p.x, 4)));
        Assert.All(points, p => Assert.InRange(p.y, 0, 10));
    }

    [Fact]
    public void ColorRandomizerRecoloursThePointsAndTheAxisLabelsEachSecond()
    {
        GraphChart chart = null;
        colorRandomizer randomizer = null;
        EngineLoop.Build(() =>
        {
            chart = Make<GraphChart>();
            chart.gameObject.AddComponent<VerticalAxis>();
            randomizer = Make<colorRandomizer>();
            randomizer.category = "Player 1";
            randomizer.chart = chart;
            randomizer.baseMaterial = new Material(Shader.Find("Standard"));
            randomizer.textPrefab = Make<Text>("Label").gameObject;
        });
        // The first frame recolours the material and label away from white, sets them as the point
        // material and as both axis text prefabs, and sets point size 5.
        EngineLoop.Step();
        var text = randomizer.textPrefab.GetComponent<Text>();
        Color first = randomizer.baseMaterial.color, firstText = text.color;
        Assert.NotEqual(Color.white, first);
        Assert.NotEqual(Color.white, firstText);
        var category = chart.DataSource.GetCategory("Player 1");
        Assert.Same(randomizer.baseMaterial, category.PointMaterial);
        Assert.Equal(5, category.PointSize);
        var axis = chart.GetComponent<VerticalAxis>();
        Assert.Same(text, axis.MainDivisions.TextPrefab);
        Assert.Same(text, axis.SubDivisions.TextPrefab);
        // Just over a second later both colours are expected to have changed again.
        EngineLoop.Run(1.1f);
        Assert.NotEqual(first, randomizer.baseMaterial.color);
        Assert.NotEqual(firstText, text.color);
    }

    [Fact]
    public void PieLengthModifierSetsTheLabelLengthOfKnownCategoriesOnly()
    {
        PieInfo known = null, unknown = null;
        EngineLoop.Build(() =>
        {
            known = Make<PieInfo>("Slice 2");
            known.pieObject = new PieChart.PieObject();
            known.Category = "Category 2";
            known.gameObject.AddComponent<pieLengthModifier>();
            unknown = Make<PieInfo>("Slice 4");
            unknown.pieObject = new PieChart.PieObject();
            unknown.pieObject.ItemLabel.Direction.Length = 7;
            unknown.Category = "Category 4";
            unknown.gameObject.AddComponent<pieLengthModifier>();
            // A pieLengthModifier with no PieInfo beside it must not stop the frame; only Category
            // 2 gets length 100, and Category 4 keeps its 7.
            Make<pieLengthModifier>("No slice");
        });
        EngineLoop.Step();
        Assert.Equal(100f, known.pieObject.ItemLabel.Direction.Length);
        Assert.Equal(7f, unknown.pieObject.ItemLabel.Direction.Length);
    }

    [Fact]
    public void ClickingAGraphPointRaisesPointClickedWithItsIndex()
    {
        var chart = Make<GraphChart>();
        // Points at x = 0, 10 and 20 are added in one batch; clicking index 2 reports x = 20.
        chart.DataSource.StartBatch();
        for (int i = 0; i < 3; i++) chart.DataSource.AddPointToCategory("Resistance", 10 * i, i);
        chart.DataSource.EndBatch();
        var clicks = new List<GraphChartBase.GraphEventArgs>();
        chart.PointClicked.AddListener(clicks.Add);
        chart.ClickPoint("Resistance", 2);
        var args = Assert.Single(clicks);
        Assert.Equal(2, args.Index);
        Assert.Equal("Resistance", args.Category);
        Assert.Equal(20, args.Value.x);
    }

    [Fact]
    public void UnknownNamesAreRefusedAndBarsWithoutATrackGiveNoPosition()
    {
        var pyramid = Make<PyramidChart>();
        // A second category named Base is refused, as is setting the ratio of a category that does
        // not exist.
        pyramid.DataSource.AddCategory("Base", null, "", "", null, 1, 1, 45, 45, 1, 1, 0, 0);
        Assert.Throws<ArgumentException>(() => pyramid.DataSource.AddCategory("Base", null, "", "", null, 1, 1, 45, 45, 1, 1, 0, 0));
        Assert.Throws<ArgumentException>(() => pyramid.DataSource.SetCategoryHeightRatio("Top", 3));

        var graph = Make<GraphChart>();
        graph.DataSource.AddPointToCategory("Resistance", 1, 1);
        // An unknown category and an index one past the last point throw different exception
        // types.
        Assert.Throws<ArgumentException>(() => graph.ClickPoint("Voltage", 0));
        Assert.Throws<ArgumentOutOfRangeException>(() => graph.ClickPoint("Resistance", 1));

        var bar = Make<BarChart>();
        bar.DataSource.AddCategory("Red");
        Vector3 position;
        // With no group added, even a known category gives no bar track position, and an unknown
        // category gives none either.
        Assert.False(bar.GetBarTrackPosition("Red", "A", out position));
        Assert.False(bar.GetBarTrackPosition("Blue", "A", out position));
    }
}
