using UnityEngine;

/// <summary>
/// The clumping of the blood in a dish. While autoDry is set, bloodDryAmount grows from 0 to 1 over
/// dryTime seconds; setting it back to 0 clears the clumps.
/// </summary>
public class MakeBloodDryNew : MonoBehaviour
{
    public bool autoDry = false;

    [Range(0, 1)]
    public float bloodDryAmount = 0;

    public float dryTime = 5f;

    void Update()
    {
        if (autoDry && bloodDryAmount < 1)
        {
            bloodDryAmount = Mathf.Min(1, bloodDryAmount + Time.deltaTime / dryTime);
        }
    }
}
