// Stand-in for Unity's physics: colliders, joints and rigid bodies are components that keep the values set on them.
// Unity's physics engine moves bodies and sends the collision and trigger messages; nothing collides here.
namespace UnityEngine
{
    public enum ForceMode2D { Force }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>The box it takes in the world: a point at its position, but for a BoxCollider.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class MeshCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class Joint : Component
    {
        public Vector3 connectedAnchor { get; set; }
    }

    public sealed class Rigidbody : Component
    {
        /// <summary>Unity moves the body at the next physics step; the stand-in moves it at once.</summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }

    public sealed class Rigidbody2D : Component
    {
        /// <summary>There is no physics step to move the body, so a force moves nothing.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) { }
    }
}
