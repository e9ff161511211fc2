using UnityEngine;

public class PinScript_LawWeston : MonoBehaviour
{
    // MinX is the wire's 0 cm end and MaxX its 100 cm end.
    public float MinX, MaxX, Distance;

    private void OnMouseDrag()
    {
        Vector3 NextPos = transform.position;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit NextPosition;

        if (Physics.Raycast(ray, out NextPosition))
        {
            NextPos.x = NextPosition.point.x;
        }

        // The jockey stays on the wire.
        NextPos.x = Mathf.Clamp(NextPos.x, MinX, MaxX);
        Distance = (NextPos.x - MinX) / (MaxX - MinX) * 100;

        transform.position = NextPos;
    }
}
