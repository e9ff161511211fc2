using UnityEngine;

/// <summary>
/// The hint glow on an object: StartGlow switches its materials' emission on, StopGlow off.
/// </summary>
public class GlowVfx : MonoBehaviour
{
    public Color GlowColor = Color.yellow;

    public bool IsGlowing { get; private set; }

    public void StartGlow()
    {
        SetGlow(true);
    }

    public void StopGlow()
    {
        SetGlow(false);
    }

    void SetGlow(bool on)
    {
        if (!enabled) { return; }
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
