// Stand-in of Unity Visual Scripting's attributes: markers only.
namespace Unity.VisualScripting
{
    [System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
    public sealed class DoNotSerialize : System.Attribute { }
}
