// Stand-in for the Unity engine's physics (UnityEngine): Physics, Collider, BoxCollider, CapsuleCollider, RaycastHit, Rigidbody, ForceMode, CharacterJoint.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // Enabled colliders on active objects whose position lies within the radius.
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Component c in Engine.Components)
            {
                // Only each collider's transform position is tested, not its shape or size, unlike
                // Unity, which counts any collider whose volume touches the sphere.
                if (c is Collider col && col.enabled && c.gameObject.activeInHierarchy && Vector3.Distance(c.transform.position, position) <= radius)
                {
                    found.Add(col);
                }
            }
            return found.ToArray();
        }

        // There is no ground geometry: a line never hits anything.
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public struct RaycastHit
    {
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Impulse)
            {
                // The impulse goes straight into velocity, as for a mass of 1, unlike Unity, which
                // divides it by the Rigidbody's mass.
                velocity += force;
            }
        }
    }

    public class CharacterJoint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }
}
