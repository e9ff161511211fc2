/*
 * At start, sets "Player 1" to 10 on "A" of an attached radar chart.
 */
using ChartAndGraph;
using UnityEngine;

public class RadarChartFeed : MonoBehaviour {

	void Start()
	{
		RadarChart radar = GetComponent<RadarChart>();
		if (radar != null)
		{
			radar.DataSource.SetValue("Player 1", "A", 10f);
		}
	}

	void Update()
	{

	}
}
