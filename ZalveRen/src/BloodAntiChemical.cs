/// <summary>
/// A blood anti chemical, one of three named by colour.
/// </summary>
public enum BloodAntiChemical
{
    Yellow,
    Blue,
    White
}
