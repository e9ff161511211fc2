using ChartAndGraph;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MixedCharts : MonoBehaviour {

	public BarChart Bar;
	public GraphChartBase Graph;
 
	// Use this for initialization
	void Start () {
		//this needs to be post back after the graph is fully loaded
		StartCoroutine(FillGraphWait());
	}

	IEnumerator FillGraphWait()
	{
		//wait to ensure bar graph has the axis set up
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		// Bar positions are read only now, after two end-of-frame waits.
		FillGraph();

	}
	
	private void FillGraph()
	{
		Graph.DataSource.ClearCategory("Category1");
		for (int categoryIndex = 0; categoryIndex < Bar.DataSource.TotalCategories; categoryIndex++)
		{
			string category = Bar.DataSource.GetCategoryName(categoryIndex);
			for (int groupIndex = 0; groupIndex < Bar.DataSource.TotalGroups; groupIndex++)
			{
				string group = Bar.DataSource.GetGroupName(groupIndex);
				Vector3 position;
				// Bars with no track position are skipped and add no point.
				if (Bar.GetBarTrackPosition(category, group, out position))
				{
					double h, v;
					// Maps the bar's world position into graph space, so each point's x lines up
					// with its bar; y is random from 0 to 10.
					Graph.PointToClient(position, out h, out v);
					Graph.DataSource.AddPointToCategory("Category1", h, UnityEngine.Random.value * 10);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
