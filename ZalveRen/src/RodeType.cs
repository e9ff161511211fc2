/// <summary>
/// Two kinds, Copper (0) and Zinc (1), numbered by default order.
/// </summary>
public enum RodeType
{
    Copper,
    Zinc
}
