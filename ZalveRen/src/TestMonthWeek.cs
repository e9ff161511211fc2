using ChartAndGraph;
using System;
using UnityEngine;

public class TestMonthWeek : MonoBehaviour {

	public GraphChart chart;
 
	// Use this for initialization
	void Start () {
		chart.DataSource.ClearCategory("Player 1");
		DateTime dt = DateTime.Now;
		// Sixty monthly points, so the data spans five years from now.
		for (int i = 0; i < 60; i++)
		{
			chart.DataSource.AddPointToCategory(
				"Player 1",
				dt.AddMonths(i),
				UnityEngine.Random.Range(0, 10f));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
