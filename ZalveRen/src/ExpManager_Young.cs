/*
 * Records up to six readings of the slit's Distance, HemWidth and three times HemWidth into table
 * rows. After the sixth, it copies them once into SortedTableData in ascending distance order and
 * plays the result button's FeedIn animation.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Text cells of one table row; the d text must parse as a float for the sort.
/// </summary>
[Serializable]
public class YoungTableData
{
    public TMP_Text x3, d, x;
}

public class ExpManager_Young : MonoBehaviour
{
    public GameSteps GameSteps;
    public DoubleSlit_Young DoubleSlitScript;
    public List<YoungTableData> TableData, SortedTableData;
    /// <summary>
    /// Index of the next row to fill; records are refused once it passes 5.
    /// </summary>
    int index;

    [Header("UI")]
    public GameObject ShowResultButton;

    bool Once = false;
    List<YoungTableData> TableDataTemp = new List<YoungTableData>();

    public void OnRecordButton()
    {
        if (GameSteps.GameManag > 0 && DoubleSlitScript.Distance != 0)
        {
            for (int i = 0; i < TableData.Count; i++)
            {
                // Duplicates are compared as N2 text, so 25.004 and 25.001 both read 25.00 and the
                // second reading is refused.
                if (DoubleSlitScript.Distance.ToString("N2") == TableData[i].d.text)
                    return;
            }

            if (index > 5)
                return;

            TableData[index].d.text = DoubleSlitScript.Distance.ToString("N2");
            TableData[index].x.text = DoubleSlitScript.HemWidth.ToString("N2");
            TableData[index].x3.text = (DoubleSlitScript.HemWidth * 3).ToString("N2");
            index++;

            if (index > 5)
            {
                if (!Once)
                {
                    // A copy, so Remove below leaves TableData itself whole.
                    TableDataTemp = new List<YoungTableData>(TableData);
                    // Selection sort: each pass takes the smallest remaining d, copies it into row
                    // j and removes it. Distances 40, 10, 25 therefore fill the rows as 10, 25,
                    // 40.
                    for (int j = 0; j < 6; j++)
                    {
                        float _min = float.MaxValue;
                        int _index = 0;
                        for (int i = 0;i< TableDataTemp.Count; i++)
                        {
                            if (float.Parse(TableDataTemp[i].d.text) < _min)
                            {
                                _min = float.Parse(TableDataTemp[i].d.text);
                                _index = i;
                            }
                        }

                        SortedTableData[j].d.text = TableDataTemp[_index].d.text;
                        SortedTableData[j].x3.text = TableDataTemp[_index].x3.text;
                        SortedTableData[j].x.text = TableDataTemp[_index].x.text;
                        
                        TableDataTemp.Remove(TableDataTemp[_index]);
                    }

                    Once = true;
                    ShowResultButton.GetComponent<Animator>().Play("FeedIn");
                }
                return;
            }
        }
    }
}
