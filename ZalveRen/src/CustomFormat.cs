using ChartAndGraph;
using System;
using UnityEngine;

public class CustomFormat : MonoBehaviour {

	public GraphChart chart;

 
	// Use this for initialization
	void Start () {
		chart.CustomNumberFormat = (double nubmer, int fractionDigits) =>
		{
			// Truncates toward zero after dividing by 1000, so 2500 shows as "2K" and 999 as "0K".
			return ((int)(nubmer / 1000)).ToString() + "K";
		};

		chart.CustomDateTimeFormat	= (DateTime date) =>
			{
				return date.ToString("MMM");
			};
	}
 
	// Update is called once per frame
	void Update () {
	
	}
}
