// Stand-in of the Unity engine's CharacterController: Move moves the object by the motion and, as the
// engine does, sends OnControllerColliderHit to the object for each collider it then touches. It
// neither slides nor stops: it passes through what it meets.
namespace UnityEngine
{
    [System.Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        public override Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), new Vector3(2f * radius, height, 2f * radius)); }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            var flags = CollisionFlags.None;
            foreach (var other in FindObjectsOfType<Collider>())
            {
                if (other == this || !other.enabled || other.isTrigger || !bounds.Intersects(other.bounds)) continue;
                var point = other.ClosestPoint(transform.position);
                var hit = new ControllerColliderHit(this, other, point, (transform.position - point).normalized, motion.normalized, motion.magnitude);
                flags |= point.y < bounds.min.y + radius ? CollisionFlags.Below : point.y > bounds.max.y - radius ? CollisionFlags.Above : CollisionFlags.Sides;
                EngineLoop.Send(gameObject, "OnControllerColliderHit", hit, false);
            }
            return flags;
        }
    }

    /// <summary>What OnControllerColliderHit receives: the collider met during a CharacterController move.</summary>
    public class ControllerColliderHit
    {
        public ControllerColliderHit(CharacterController controller, Collider collider, Vector3 point, Vector3 normal, Vector3 moveDirection, float moveLength)
        {
            this.controller = controller; this.collider = collider; this.point = point; this.normal = normal;
            this.moveDirection = moveDirection; this.moveLength = moveLength;
        }
        public CharacterController controller { get; }
        public Collider collider { get; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Vector3 point { get; }
        public Vector3 normal { get; }
        public Vector3 moveDirection { get; }
        public float moveLength { get; }
    }
}
