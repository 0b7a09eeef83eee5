// A plain stand-in for the Unity engine, not the engine: bodies, colliders and the overlap query.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Its position and rotation are its object's; a move takes effect at the next physics step,
    /// and of several moves before it, the last one counts.
    /// </summary>
    public class Rigidbody : Component
    {
        private Vector3? movedTo;
        private Quaternion? turnedTo;

        public bool freezeRotation { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
        }

        public void MovePosition(Vector3 position)
        {
            movedTo = position;
        }

        public void MoveRotation(Quaternion rot)
        {
            turnedTo = rot;
        }

        internal void Simulate()
        {
            if (movedTo.HasValue)
            {
                transform.position = movedTo.Value;
            }
            if (turnedTo.HasValue)
            {
                transform.rotation = turnedTo.Value;
            }
            movedTo = null;
            turnedTo = null;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public bool isTrigger { get; set; }
    }

    public class MeshRenderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public static class Physics
    {
        /// <summary>
        /// The colliders of active objects whose place lies within radius of center, in the order
        /// they were made.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Engine.components.OfType<Collider>()
                .Where(c => !c.destroyed && c.gameObject.activeSelf && Vector3.Distance(c.transform.position, position) <= radius)
                .ToArray();
        }
    }
}
