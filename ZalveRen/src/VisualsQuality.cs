/// <summary>
/// The quality presets of the graphics settings. The order is the dropdown's and the RPA list's: index 0
/// is High (8x anti-aliasing, full textures) and index 2 is Low (2x, quarter textures), so the same index
/// also picks the anti-aliasing and texture dropdown entries.
/// </summary>
public enum VisualsQuality
{
    High,
    Meduim,
    Low
}
