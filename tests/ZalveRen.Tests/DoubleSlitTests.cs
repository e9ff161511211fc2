/*
 * Tests the double-slit lab. A hub switch toggles the laser and fringes, and dragging the slit
 * along x sets the distance, fringe width and fringe scale. A record button fills a six-row table,
 * and a graph reads two chosen points to give a slope. BuildLab lays out an overhead orthographic
 * camera and wires every reference by hand. DragSlitTo turns a distance in cm into a mouse
 * position over the slit, and Record drags and then presses once per distance. One GameSteps
 * instance is shared by the switch, slit and manager.
 */
using System.Collections.Generic;
using System.Linq;
using ChartAndGraph;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DoubleSlitTests : EngineTest
{
    /// <summary>
    /// The slit's x range: MaxX stands for 10 cm and MinX for 40 cm.
    /// </summary>
    const float MinX = -1.5f, MaxX = 1.5f;

    GameSteps steps;
    ElectricHub_Young hub;
    ElectricHubSwitch_Young hubSwitch;
    GameObject hubCamera, laser, hems, hemsCamera;
    Button hubReturn, record;
    DoubleSlit_Young slit;
    ExpManager_Young manager;
    Camera camera;

    /// <summary>
    /// Six rows, each with d, x and 3x text cells. One table fills in record order; the other is
    /// the sorted copy.
    /// </summary>
    static List<YoungTableData> Table(string name)
    {
        return Enumerable.Range(0, 6).Select(i => new YoungTableData
        {
            d = Make<TextMeshProUGUI>(name + " d" + i),
            x = Make<TextMeshProUGUI>(name + " x" + i),
            x3 = Make<TextMeshProUGUI>(name + " 3x" + i),
        }).ToList();
    }

    void BuildLab()
    {
        EngineLoop.Build(() =>
        {
            steps = Make<GameSteps>();
            // An orthographic camera looking straight down from y = 5. DragSlitTo and the drag
            // test convert world x to screen positions through it.
            camera = Make<Camera>("Main Camera");
            camera.tag = "MainCamera";
            camera.orthographic = true;
            camera.transform.position = new Vector3(0f, 5f, 0f);
            camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            // The bench collider spans x from −5 to 5, wider than the slit range, so it covers the
            // drag test's mouse positions at −4 and 4.
            new GameObject("Bench").AddComponent<BoxCollider>().size = new Vector3(10f, 0.1f, 2f);

            hub = Make<ElectricHub_Young>("Electric hub");
            hubCamera = Lab.Child(null, "Hub camera", false);
            hubReturn = Lab.Child(null, "Hub return", false).AddComponent<Button>();
            hubReturn.gameObject.AddComponent<Animation>();
            hubReturn.onClick.AddListener(hub.OnElectricHubReturnButton);
            hub.ElectricHubCamera = hubCamera;
            hub.ElectricHubReturnButton = hubReturn.gameObject;

            hems = Lab.Child(null, "Hems", false);
            hems.transform.position = new Vector3(0f, 0.5f, -1f);
            hemsCamera = Lab.Child(null, "Hems camera", false);
            hems.AddComponent<Hems_Young>().HemsCamera = hemsCamera;
            laser = Lab.Child(null, "Laser", false);
            laser.transform.position = new Vector3(0f, 0.5f, 1f);
            laser.AddComponent<LineRenderer>();
            laser.AddComponent<Laser_Young>().EndPoint = hems.transform;

            hubSwitch = Lab.Child(hub.gameObject, "Laser switch", true).AddComponent<ElectricHubSwitch_Young>();
            hubSwitch.gameObject.AddComponent<MeshRenderer>();
            hubSwitch.GameSteps = steps;
            hubSwitch.Laser = laser;
            hubSwitch.Hems = hems;

            slit = Make<DoubleSlit_Young>("Double slit");
            slit.transform.position = new Vector3(0f, 0.5f, 0f);
            slit.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 1f, 1f);
            // The fringe scale runs from 1 at MaxX (10 cm) to 3 at MinX (40 cm), as the drag test
            // checks.
            slit.MinX = MinX; slit.MaxX = MaxX;
            slit.HemMinScaleX = 1f; slit.HemMaxScaleX = 3f;
            slit.Hems = hems;
            slit.GameSteps = steps;
            slit.Distance_UI_Lable = Lab.Child(null, "Distance label", false);
            slit.Distance_UI_Text = Make<TextMeshProUGUI>("Distance text");

            manager = Make<ExpManager_Young>();
            manager.GameSteps = steps;
            manager.DoubleSlitScript = slit;
            manager.TableData = Table("Table");
            manager.SortedTableData = Table("Sorted");
            manager.ShowResultButton = Lab.Child(null, "Show results", true);
            manager.ShowResultButton.AddComponent<Animator>();
            record = Make<Button>("Record");
            record.onClick.AddListener(manager.OnRecordButton);
        });
        EngineLoop.Step();
    }

    void DragSlitTo(float cm)
    {
        // Linear map with 10 cm → MaxX and 40 cm → MinX. For example, 32.5 cm gives 1.5 − 22.5 /
        // 30 × 3 = −0.75, the x the drag test uses.
        float x = MaxX - (cm - 10f) / 30f * (MaxX - MinX);
        Input.mousePosition = camera.WorldToScreenPoint(new Vector3(x, 0f, 0f));
        // The mouse position is set before the press, so one frame of dragging puts the slit there
        // before the release.
        EngineLoop.MouseDown(slit.gameObject);
        EngineLoop.Step();
        EngineLoop.MouseUp();
    }

    void Record(params float[] distances)
    {
        foreach (var cm in distances)
        {
            DragSlitTo(cm);
            record.Press();
        }
    }

    static string[] Column(List<YoungTableData> table, System.Func<YoungTableData, TMP_Text> cell)
    {
        return table.Select(r => cell(r).text).ToArray();
    }

    /// <summary>
    /// Expected width text is cm × 0.917 / 141.8 to two decimals. For example, 30 cm gives 27.51 /
    /// 141.8 ≈ 0.194, which becomes "0.19".
    /// </summary>
    static string Width(float cm) { return (cm * 0.917f / 141.8f).ToString("N2"); }

    [Fact]
    public void TheLaserSwitchTurnsTheLaserAndFringesOnAndOffTheFringesCloseUpTogglesAndTheHubCloseUpClosesWithItsReturnButton()
    {
        BuildLab();
        // Switching on activates the laser and fringes, sets GameManag to 1, lights the switch's
        // emission and tilts the switch to −22° about x.
        EngineLoop.Click(hubSwitch.gameObject);
        Assert.True(laser.activeSelf && hems.activeSelf);
        Assert.Equal(1, steps.GameManag);
        Assert.True(hubSwitch.GetComponent<MeshRenderer>().material.IsKeywordEnabled("_EMISSION"));
        Assert.True(Quaternion.Angle(Quaternion.Euler(-22f, 0f, 0f), hubSwitch.transform.rotation) < 0.01f);
        var beam = laser.GetComponent<LineRenderer>();
        Assert.True(beam.GetPosition(0) == laser.transform.position);
        // The beam runs from the laser to 0.01 above the fringes' position.
        Assert.True(beam.GetPosition(1) == hems.transform.position + new Vector3(0f, 0.01f, 0f));

        // Clicking the fringes toggles their close-up camera on and then off.
        EngineLoop.Click(hems);
        Assert.True(hemsCamera.activeSelf);
        EngineLoop.Click(hems);
        Assert.False(hemsCamera.activeSelf);

        EngineLoop.Click(hubSwitch.gameObject);
        Assert.False(laser.activeSelf || hems.activeSelf);
        Assert.Equal(0, steps.GameManag);
        Assert.False(hubSwitch.GetComponent<MeshRenderer>().material.IsKeywordEnabled("_EMISSION"));
        Assert.True(hubSwitch.transform.rotation == Quaternion.identity);

        EngineLoop.Click(hub.gameObject);
        Assert.True(hubCamera.activeSelf && hubReturn.gameObject.activeSelf);
        // The return button hides the hub camera at once. The button stays active while fading: it
        // is still on at 0.9 s and off by 1.1 s.
        hubReturn.Press();
        Assert.False(hubCamera.activeSelf);
        Assert.Equal("ElectricHub Fade Out", hubReturn.GetComponent<Animation>().LastPlayed);
        EngineLoop.Run(0.9f);
        Assert.True(hubReturn.gameObject.activeSelf);
        EngineLoop.Run(0.2f);
        Assert.False(hubReturn.gameObject.activeSelf);
    }

    [Fact]
    public void DraggingTheSlitSetsTheDistanceAndFringeWidthAndScalesTheFringes()
    {
        BuildLab();
        // x = −0.75 is 32.5 cm, which gives a fringe scale of 1 + (32.5 − 10) / 30 × 2 = 2.5 and a
        // width of 32.5 × 0.917 / 141.8.
        Input.mousePosition = camera.WorldToScreenPoint(new Vector3(-0.75f, 0f, 0f));
        EngineLoop.MouseDown(slit.gameObject);
        EngineLoop.Step();
        Assert.Equal(-0.75f, slit.transform.position.x, 4);
        Assert.True(slit.Distance_UI_Lable.activeSelf);
        Assert.Equal("32.50 cm", slit.Distance_UI_Text.text);
        Assert.Equal(32.5f * 0.917f / 141.8f, slit.HemWidth, 5);
        Assert.Equal(2.5f, hems.transform.localScale.x, 4);
        // Beyond either end the slit is clamped: −4 stops at MinX (40 cm, scale 3) and +4 stops at
        // 10 cm (scale 1).
        Input.mousePosition = camera.WorldToScreenPoint(new Vector3(-4f, 0f, 0f));
        EngineLoop.Step();
        Assert.Equal("40.00 cm", slit.Distance_UI_Text.text);
        Assert.Equal(MinX, slit.transform.position.x, 4);
        Assert.Equal(3f, hems.transform.localScale.x, 4);
        Input.mousePosition = camera.WorldToScreenPoint(new Vector3(4f, 0f, 0f));
        EngineLoop.Step();
        Assert.Equal("10.00 cm", slit.Distance_UI_Text.text);
        Assert.Equal(1f, hems.transform.localScale.x, 4);
        EngineLoop.MouseUp();
        Assert.False(slit.Distance_UI_Lable.activeSelf);
    }

    [Fact]
    public void RecordFillsRowsRefusesRepeatsAndAtSixSortsTheTableAndShowsTheResultButton()
    {
        BuildLab();
        EngineLoop.Click(hubSwitch.gameObject);
        // Three distances fill rows 0–2 in record order. The x3 cell holds three times the row's
        // width; for example, row 2 is at 40 cm.
        Record(30f, 10f, 40f);
        Assert.Equal(new[] { "30.00", "10.00", "40.00", "", "", "" }, Column(manager.TableData, r => r.d));
        Assert.Equal(new[] { Width(30f), Width(10f), Width(40f) }, Column(manager.TableData, r => r.x).Take(3));
        Assert.Equal((3f * 40f * 0.917f / 141.8f).ToString("N2"), manager.TableData[2].x3.text);

        // A distance already recorded is refused, so row 3 stays empty.
        Record(10f);
        Assert.Equal("", manager.TableData[3].d.text);
        Record(20f, 15f);
        // With five rows filled, the result button has not started yet.
        Assert.Null(manager.ShowResultButton.GetComponent<Animator>().CurrentState);
        // The sixth row fills the sorted table in ascending d and plays FeedIn once.
        Record(25f);
        Assert.Equal(new[] { "10.00", "15.00", "20.00", "25.00", "30.00", "40.00" }, Column(manager.SortedTableData, r => r.d));
        Assert.Equal(new[] { 10f, 15f, 20f, 25f, 30f, 40f }.Select(Width), Column(manager.SortedTableData, r => r.x));
        Assert.Equal((3f * 15f * 0.917f / 141.8f).ToString("N2"), manager.SortedTableData[1].x3.text);
        Assert.Equal("FeedIn", manager.ShowResultButton.GetComponent<Animator>().CurrentState);

        var table = Column(manager.TableData, r => r.d);
        // With all six rows used, new distances (even a repeat) change neither table, and FeedIn
        // still has played only once.
        Record(35f, 10f);
        Assert.Equal(table, Column(manager.TableData, r => r.d));
        Assert.Equal("10.00", manager.SortedTableData[0].d.text);
        Assert.Single(manager.ShowResultButton.GetComponent<Animator>().Played);
    }

    [Fact]
    public void RecordRefusesWhileTheLaserIsOffOrTheSlitWasNeverDragged()
    {
        BuildLab();
        EngineLoop.Click(hubSwitch.gameObject);
        // The laser is on but the slit has not been dragged yet, so the record is refused.
        record.Press();
        Assert.Equal("", manager.TableData[0].d.text);

        // The laser is now off and the slit is dragged, so the record is still refused.
        EngineLoop.Click(hubSwitch.gameObject);
        DragSlitTo(20f);
        record.Press();
        Assert.Equal("", manager.TableData[0].d.text);
    }

    [Fact]
    public void TwoDifferentGraphPointsFillD1D2X1X2AndShowTheSlope()
    {
        BuildLab();
        EngineLoop.Click(hubSwitch.gameObject);
        Record(30f, 10f, 40f, 20f, 15f, 25f);
        GraphChart chart = null;
        SlotGraphData_YoungDoubleSlit graph = null;
        // The graph is built after recording and fed the sorted rows, so point indices 0–5 stand
        // for 10, 15, 20, 25, 30 and 40 cm.
        EngineLoop.Build(() =>
        {
            chart = Make<GraphChart>("Graph");
            graph = chart.gameObject.AddComponent<SlotGraphData_YoungDoubleSlit>();
            graph.UpD1 = Make<TextMeshProUGUI>("d1"); graph.UpD2 = Make<TextMeshProUGUI>("d2");
            graph.DownX1 = Make<TextMeshProUGUI>("x1"); graph.DownX2 = Make<TextMeshProUGUI>("x2");
            graph.SlopeValue = Make<TextMeshProUGUI>("Slope");
            graph.ResultUI = Lab.Child(null, "Result", false);
            graph.ExpManager = manager;
            chart.PointClicked.AddListener(graph.OnItemClick);
            foreach (var row in manager.SortedTableData)
                chart.DataSource.AddPointToCategory("Young", double.Parse(row.d.text), double.Parse(row.x.text));
        });

        // Clicking point 1 (15 cm) twice counts once, so the result stays hidden. Point 4 (30 cm)
        // completes the pair, and the later click on point 0 leaves d1 and d2 at 15 and 30.
        chart.ClickPoint("Young", 1);
        chart.ClickPoint("Young", 1);
        Assert.False(graph.ResultUI.activeSelf);
        chart.ClickPoint("Young", 4);
        chart.ClickPoint("Young", 0);
        Assert.Equal(new[] { "15.00", "30.00", Width(15f), Width(30f) }, new[] { graph.UpD1.text, graph.UpD2.text, graph.DownX1.text, graph.DownX2.text });
        // The slope is the d difference over the parsed width difference: 15 / (0.19 − 0.10) ≈
        // 166.7, compared to three decimals.
        Assert.Equal(15f / (float.Parse(Width(30f)) - float.Parse(Width(15f))), float.Parse(graph.SlopeValue.text), 3);
        Assert.True(graph.ResultUI.activeSelf);
    }
}
