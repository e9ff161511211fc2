/// <summary>
/// The two alligator clips, told apart by colour: red and black.
/// </summary>
public enum AlligatorClipType
{
    RedClip,
    BlackClip
}
