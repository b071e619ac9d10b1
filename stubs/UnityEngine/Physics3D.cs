// Stand-in for Unity's colliders, character controller and collision data: plain holders, no physics (CharacterController.Move only translates and never lands).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
        public override Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class CharacterController : Collider
    {
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public bool isGrounded { get { return false; } }
        public override Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(new Vector3(radius * 2f, height, radius * 2f), transform.lossyScale)); } }
        public void Move(Vector3 motion) { transform.position = transform.position + motion; }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; set; }
        public Vector3 normal { get; set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collision
    {
        public Collider collider { get; set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
}
