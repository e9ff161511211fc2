/*
 * Once a second, forever, gives the category's points a random color through the shared base
 * material. It also gives the text prefab a random color and assigns that prefab to both division
 * sets of the chart's vertical axis, if one exists.
 */
using ChartAndGraph;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class colorRandomizer : MonoBehaviour
{
    public string category;
    public GraphChart chart;
    public Material baseMaterial;
    public GameObject textPrefab;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SwitchColor());
    }

    private IEnumerator SwitchColor()
    {
        while (true)
        {
            // The material is changed in place, so everything else using baseMaterial also takes
            // on the new color.
            baseMaterial.color = Random.ColorHSV();
            chart.DataSource.SetCategoryPoint(category, baseMaterial, 5);
            
            Text Tst = textPrefab.GetComponent<Text>();

            if (Tst != null)
            {
                Tst.color = Random.ColorHSV();

                VerticalAxis vAxis = chart.GetComponent<VerticalAxis>();

                if (vAxis != null)
                {
                    vAxis.MainDivisions.TextPrefab = Tst;
                    vAxis.SubDivisions.TextPrefab = Tst;
                }
            }

            yield return new WaitForSeconds(1f);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
