/*
 * At start, sets radar category "Player 1" to a max of 20, then its "A" value to 10.
 */
using ChartAndGraph;
using UnityEngine;

public class RadarMaxValueCategory : MonoBehaviour {

	void Start () {
		RadarChart radar = GetComponent<RadarChart>();
		if (radar != null)
		{
			radar.DataSource.SetCategoryMaxValue("Player 1", 20f);
			radar.DataSource.SetValue("Player 1", "A", 10f);
		}
	}
	
	void Update () {
	
	}
}
