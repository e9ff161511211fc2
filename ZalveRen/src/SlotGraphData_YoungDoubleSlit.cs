/*
 * Takes two clicks on distinct graph points and fills the d and x fields from the SortedTableData
 * rows at those indices. It orders them so UpD1 holds the smaller d, shows the slope and opens the
 * result UI; later clicks do nothing.
 */
using System;
using ChartAndGraph;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

public class SlotGraphData_YoungDoubleSlit : MonoBehaviour
{
    public TMP_Text UpD1, UpD2, DownX1, DownX2, SlopeValue;

    [Header("UI")]
    public GameObject ResultUI;

    int FirstClickedIndex = -1;
    bool FirstClicked = false, SecondClicked = false;

    [Header("Exp manager")]
    public ExpManager_Young ExpManager;

    public void OnItemClick(GraphChartBase.GraphEventArgs args)
    {
        if (!FirstClicked)
        {
            FirstClicked = true;
            
            // The graph's point index must match the row order of SortedTableData.
            UpD2.text = ExpManager.SortedTableData[args.Index].d.text;
            DownX2.text = ExpManager.SortedTableData[args.Index].x.text;

            FirstClickedIndex = args.Index;
        }
        else
        {
            if (FirstClicked && !SecondClicked && FirstClickedIndex != args.Index)
            {
                SecondClicked = true;

                UpD1.text = ExpManager.SortedTableData[args.Index].d.text;
                DownX1.text = ExpManager.SortedTableData[args.Index].x.text;
                if (float.Parse(UpD1.text) > float.Parse(UpD2.text))
                {
                    string TempU = UpD2.text, TempX = DownX2.text;
                    UpD2.text = UpD1.text;
                    UpD1.text = TempU;
                    DownX2.text = DownX1.text;
                    DownX1.text = TempX;
                }

                // Example: d 10.00 and 25.00 with x 0.06 and 0.16 give (25 - 10) / (0.16 - 0.06),
                // about 150.
                SlopeValue.text = ((float.Parse(UpD2.text) - float.Parse(UpD1.text))/(float.Parse(DownX2.text) - float.Parse(DownX1.text))).ToString();
                
                ResultUI.SetActive(true);
            }
        }
    }
}
