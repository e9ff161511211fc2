/*
 * Once at start, slides the attached pie's "Player 1" value and sets "Player 2" to a random 0–10.
 */
using ChartAndGraph;
using UnityEngine;

public class PieChartFeed : MonoBehaviour {
 
	// Use this for initialization
	void Start () {

		PieChart pie = GetComponent<PieChart>();
		if (pie != null)
		{
			pie.DataSource.SlideValue("Player 1", 50f, 10f);
			pie.DataSource.SetValue("Player 2", UnityEngine.Random.value * 10);
		}
	}
}
