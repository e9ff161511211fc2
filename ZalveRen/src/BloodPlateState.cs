/// <summary>
/// A plate is unfilled or filled with one of three colours.
/// </summary>
public enum BloodPlateState
{
    UnFilled,
    FilledWithYellow,
    FilledWithBlue,
    FilledWithWhite
}
