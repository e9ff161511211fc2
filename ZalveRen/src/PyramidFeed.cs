using ChartAndGraph;
using UnityEngine;

public class PyramidFeed : MonoBehaviour {

	public Material newCategory;
 
	// Use this for initialization
	void Start () {
		PyramidChart pyramid = GetComponent<PyramidChart>();
		pyramid.DataSource.AddCategory("New category",
			new ChartDynamicMaterial(newCategory, Color.blue, Color.white),
			"New", "and Fresh", null, 1, 1, 45, 45, 1, 1, 0, 0);
		// Ratio 3 weights this category's height against the other categories' ratios.
		pyramid.DataSource.SetCategoryHeightRatio("New category", 3);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
