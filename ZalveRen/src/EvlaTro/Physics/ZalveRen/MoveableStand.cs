using UnityEngine;

namespace EvlaTro.Physics.ZalveRen
{
    /// <summary>
    /// The stand the ball drops from: the player drags it up and down between MinY and MaxY, and
    /// GetDistance is then the height of DropPoint above the crucible; 0 until the stand is moved.
    /// </summary>
    public class MoveableStand : MonoBehaviour
    {
        [SerializeField] private Transform DropPoint;
        [SerializeField] private Transform Crucible;
        [SerializeField] private float MinY = 0f;
        [SerializeField] private float MaxY = 2f;
        private float distance;
        private Plane plane;

        void Start()
        {
            plane = new Plane(Vector3.forward, transform.position);
        }

        void OnMouseDrag()
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            float dist;
            if (plane.Raycast(r, out dist))
            {
                Vector3 pos = transform.position;
                pos.y = Mathf.Clamp(r.GetPoint(dist).y, MinY, MaxY);
                transform.position = pos;
                distance = DropPoint.position.y - Crucible.position.y;
            }
        }

        public float GetDistance()
        {
            return distance;
        }
    }
}
