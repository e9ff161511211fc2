using ChartAndGraph;
using System;
using UnityEngine;

public class customAxisDivisions : MonoBehaviour {

	public GraphChart chart;

	// Use this for initialization
	void Start () {
		chart.DataSource.ClearCategory ("Player 1");
		DateTime dt = DateTime.Now;

		// over about a year (10 days gap)
		for (int i =0; i < 36; i++)
		{
			// Points run from now to 350 days ahead, ten days apart, 36 in all.
			chart.DataSource.AddPointToCategory(
					"Player 1", 
					dt + TimeSpan.FromDays(i * 10),		
					UnityEngine.Random.Range(0, 10f));
		}

		// test custom divisions
		chart.ClearHorizontalCustomDivisions();
		// One division per month, starting at now, twelve in total.
		for (int i= 0; i < 12; i++)
		{
			chart.AddHorizontalAxisDivision(ChartDateUtility.DateToValue(dt));
			dt = dt.AddMonths(1);		// divide by month
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
