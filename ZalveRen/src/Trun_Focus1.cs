/*
 * While this object is dragged, it rotates dragGam through dragRotate and copies dragGam's Euler
 * angles onto dragGamUI, so the UI object mirrors it.
 */
using UnityEngine;

public class Trun_Focus1 : MonoBehaviour
{
	[Header("Game Manager")]
	public GameSteps GameSteps;
	public GameObject dragGam;
	public GameObject dragGamUI;


	private void OnMouseDrag()
	{
		GetComponent<dragRotate>().dragTo(dragGam.transform);
		dragGamUI.transform.eulerAngles = new Vector3(dragGam.transform.eulerAngles.x, dragGam.transform.eulerAngles.y, dragGam.transform.eulerAngles.z); ;
   
	}
   
}
