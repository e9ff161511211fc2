using UnityEngine;
/// <summary>
/// Blends this renderer's material toward materialB over 1 / lerpSpeed seconds, e.g. 2 s at 0.5.
/// </summary>
public class MaterialLerper_PrecipitationReactions : MonoBehaviour
{
    public float lerpSpeed = 0.5f; // speed of interpolation

    private Renderer renderer;
    private Material materialA;
    private float lerpValue;
    public Material materialB;
    void Start()
    {
        // Get the renderer component and the first material
        renderer = GetComponent<Renderer>();
        // Captured once, so materialA stays the starting look even after the renderer gets blended
        // copies.
        materialA = renderer.material;
    }

    void Update()
    {
        // Increase the lerp value and clamp it between 0 and 1
        lerpValue += lerpSpeed * Time.deltaTime;
        lerpValue = Mathf.Clamp01(lerpValue);

        // Lerp between the two materials and update the renderer
        Material lerpMaterial = LerpMaterials(materialA, materialB, lerpValue);
        // A new Material is created every frame, even after lerpValue reaches 1, so the previous
        // frame's blend is destroyed; the starting material stays.
        if (renderer.sharedMaterial != materialA)
        {
            Destroy(renderer.sharedMaterial);
        }
        renderer.material = lerpMaterial;
    }

    Material LerpMaterials(Material a, Material b, float t)
    {
        // Create a new material with the same properties as material A
        Material lerpMaterial = new Material(a);

        // Interpolate the properties of the two materials using the lerpValue
        lerpMaterial.color = Color.Lerp(a.color, b.color, t);
        // Both materials must have _Metallic and _Smoothness properties for these reads to return
        // meaningful values.
        lerpMaterial.SetFloat("_Metallic", Mathf.Lerp(a.GetFloat("_Metallic"), b.GetFloat("_Metallic"), t));
        lerpMaterial.SetFloat("_Smoothness", Mathf.Lerp(a.GetFloat("_Smoothness"), b.GetFloat("_Smoothness"), t));

        // Return the new interpolated material
        return lerpMaterial;
    }
}
