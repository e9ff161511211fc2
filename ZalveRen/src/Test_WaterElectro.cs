/*
 * Hides the assigned left-tube liquid object when deactivateLiquid is called.
 */
using UnityEngine;

public class Test_WaterElectro : MonoBehaviour
{
	public GameObject LeftReferenceTestTubeLiquid;
	public void deactivateLiquid() { LeftReferenceTestTubeLiquid.SetActive(false); }

}
