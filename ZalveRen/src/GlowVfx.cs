using UnityEngine;

/// <summary>
/// The hint glow on an object: it glows while the component is enabled, its materials' emission
/// on. StartGlow and StopGlow enable and disable it, as the scripts that set .enabled do.
/// </summary>
public class GlowVfx : MonoBehaviour
{
    public Color GlowColor = Color.yellow;

    public bool IsGlowing { get; private set; }

    public void StartGlow()
    {
        enabled = true;
    }

    public void StopGlow()
    {
        enabled = false;
    }

    void OnEnable()
    {
        SetGlow(true);
    }

    void OnDisable()
    {
        SetGlow(false);
    }

    void SetGlow(bool on)
    {
        IsGlowing = on;
        foreach (Renderer rend in GetComponentsInChildren<Renderer>())
        {
            foreach (Material mat in rend.materials)
            {
                if (on) { mat.EnableKeyword("_EMISSION"); } else { mat.DisableKeyword("_EMISSION"); }
                mat.SetColor("_EmissionColor", on ? GlowColor : Color.black);
            }
        }
    }
}
