// Stand-in of the outline highlight asset (Outline, and its copy Outline1): a component whose enabled
// state is the outline shown; nothing is drawn.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public Color OutlineColor = Color.white;
    public float OutlineWidth = 2f;
}

public class Outline1 : MonoBehaviour
{
    public Color OutlineColor = Color.white;
    public float OutlineWidth = 2f;
}
