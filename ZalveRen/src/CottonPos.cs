/// <summary>
/// A cotton position: on the right side or the left.
/// </summary>
public enum CottonPos
{
    Right,
    Left
}
