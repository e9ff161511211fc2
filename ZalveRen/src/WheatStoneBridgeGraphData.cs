/*
 * Plots six (L, R) pairs under the Resistance category and lets the user pick two plotted points
 * to fill a result panel. OnItemClick reads the Rs and L1divL2 texts from
 * ExpManager.SortedTableData at the clicked point's index, so that list's order has to match the
 * plotted points. The first pick fills R2 and ΔL2, and a second pick on a different point fills R1
 * and ΔL1. Both flags are never reset, so clicks after the second pick do nothing.
 */
using ChartAndGraph;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WheatStoneBridgeGraphData : MonoBehaviour
{
    /// <summary>
    /// -1 means no point has been picked yet; the second pick compares against it to ignore a
    /// repeat click on the same point.
    /// </summary>
    private int FirstClickedIndex = -1;
    public GraphChart chart;

    public float R1, R2, R3, R4, R5, R6;
    public float L1, L2, L3, L4, L5, L6;

    public TMP_Text UpR1, UpR2, DownDeltaL1, DownDeltaL2;

    [Header("UI")]
    public GameObject ResultUI;

    private bool FirstClicked;
    private bool SecondClicked;

    [Header("Exp manager")]
    public ExpManager_LawWeston ExpManager;

    public void AddDataToTable()
    {
        
        chart.DataSource.StartBatch();
        // Clearing first stops repeated calls from adding duplicate points.
        chart.DataSource.ClearCategory("Resistance");
        chart.DataSource.AddPointToCategory("Resistance", L1, R1);
        chart.DataSource.AddPointToCategory("Resistance", L2, R2);
        chart.DataSource.AddPointToCategory("Resistance", L3, R3);
        chart.DataSource.AddPointToCategory("Resistance", L4, R4);
        chart.DataSource.AddPointToCategory("Resistance", L5, R5);
        chart.DataSource.AddPointToCategory("Resistance", L6, R6);
        chart.DataSource.EndBatch();
    }


    public void OnItemClick(GraphChartBase.GraphEventArgs args)
    {
        if (!FirstClicked)
        {
            FirstClicked = true;
            UpR2.text = ExpManager.SortedTableData[args.Index].Rs.text;
            DownDeltaL2.text = ExpManager.SortedTableData[args.Index].L1divL2.text;
            FirstClickedIndex = args.Index;
        }
        else if(FirstClicked && !SecondClicked && FirstClickedIndex != args.Index)
        {
            SecondClicked = true;
            UpR1.text = ExpManager.SortedTableData[args.Index].Rs.text;
            DownDeltaL1.text = ExpManager.SortedTableData[args.Index].L1divL2.text;

            // float.Parse throws if either text is not a number. For example, a first pick of Rs
            // 300 and a second of 500 makes R1 500, so the R and ΔL texts are swapped together and
            // each pair stays matched, leaving R1 as the smaller one.
            if (float.Parse(UpR1.text) > float.Parse(UpR2.text))
            {
                string x = UpR2.text;

                UpR2.text = UpR1.text;
                UpR1.text = x;

                x = DownDeltaL2.text;

                DownDeltaL2.text = DownDeltaL1.text;
                DownDeltaL1.text = x;
            }
            ResultUI.SetActive(true);
        }

    }
}
