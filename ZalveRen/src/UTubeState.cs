/// <summary>
/// Three states, None, Down and Up. None is 0, so an unset field of this type holds None.
/// </summary>
public enum UTubeState
{
    None,
    Down,
    Up
}
