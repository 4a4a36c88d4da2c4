// Stand-in for UnityEngine's 2D physics types, data only (no physics step): Rigidbody2D,
// RigidbodyConstraints2D, Collider2D, BoxCollider2D, Collision2D; and Physics2DStandIn, with which the
// host delivers contacts as the engine would (the receiver's scripts get the message).
namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }

        public Vector2 velocity { get; set; }

        public float gravityScale { get; set; } = 1f;

        public float angularVelocity { get; set; }

        public RigidbodyConstraints2D constraints { get; set; }

        // The engine applies a force in its next physics step, not at the call; with no physics step
        // here it leaves the velocity as it is.
        public void AddForce(Vector2 force)
        {
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        // Stand-in extra: a contact with this object (its first enabled collider).
        public Collision2D(GameObject other)
        {
            gameObject = other;
            foreach (Collider2D c in other.GetComponents<Collider2D>())
            {
                if (c.enabled)
                {
                    collider = c;
                    break;
                }
            }
        }

        // Stand-in extra: a contact with this collider.
        public Collision2D(Collider2D other)
        {
            gameObject = other.gameObject;
            collider = other;
        }

        public GameObject gameObject { get; }

        public Collider2D collider { get; }

        public Transform transform => gameObject.transform;
    }

    // Stand-in extra for the host: delivers contacts. A contact is delivered only between objects
    // active in the scene whose colliders (if they have any) are not all disabled; the message goes to
    // every script on the receiver, enabled or not, as in the engine. Returns whether it was delivered.
    public static class Physics2DStandIn
    {
        public static bool Trigger(GameObject receiver, Collider2D other)
        {
            if (!CanTouch(receiver) || other == null || !other.isActiveAndEnabled)
            {
                return false;
            }
            Lifecycle.SendToObject(receiver, "OnTriggerEnter2D", other);
            return true;
        }

        public static bool Collision(GameObject receiver, GameObject other, bool stay)
        {
            if (!CanTouch(receiver) || !CanTouch(other))
            {
                return false;
            }
            Lifecycle.SendToObject(receiver, stay ? "OnCollisionStay2D" : "OnCollisionEnter2D", new Collision2D(other));
            return true;
        }

        private static bool CanTouch(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            Collider2D[] colliders = go.GetComponents<Collider2D>();
            if (colliders.Length == 0)
            {
                return true;
            }
            foreach (Collider2D c in colliders)
            {
                if (c.enabled)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
