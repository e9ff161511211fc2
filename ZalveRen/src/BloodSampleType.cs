/// <summary>
/// Eight blood groups, each with its Rh sign, plus None.
/// </summary>
public enum BloodSampleType
{
    None,
    A_Plus,
    A_Minus,
    B_Plus,
    B_Minus,
    AB_Plus,
    AB_Minus,
    O_Plus,
    O_Minus
}
