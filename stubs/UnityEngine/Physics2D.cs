// Stand-in for the Unity engine: 2D physics (Rigidbody2D, box colliders, Collision2D, Raycast, LayerMask).
// Engine.Step moves the bodies and sends the contact messages.
namespace UnityEngine;

public class Rigidbody2D : Component {
    public Vector2 velocity;
    public float drag;
    public float gravityScale = 1;
    internal Vector2 force;

    public void AddForce(Vector2 force) {
        this.force += force;
    }
}

public class Collider2D : Behaviour {
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D {
    public Vector2 size = new Vector2(1, 1);

    internal Vector2 min => (Vector2)transform.position - size * 0.5f;
    internal Vector2 max => (Vector2)transform.position + size * 0.5f;
}

public class Collision2D {
    public GameObject gameObject { get; internal set; }
}

public struct RaycastHit2D {
    public Transform transform;
}

public struct LayerMask {
    // host: the user layers are named from index 8 on
    public static readonly string[] layers =
        new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }.Concat(new string[26]).ToArray();

    public static int GetMask(params string[] layerNames) {
        int mask = 0;
        foreach (var layerName in layerNames) {
            int layer = Array.IndexOf(layers, layerName);
            if (layer >= 0) mask |= 1 << layer;
        }
        return mask;
    }
}

public static class Physics2D {
    // The nearest enabled box on a layer of the mask that the ray meets within the distance;
    // a box around the origin is met at distance 0.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
        var hit = new RaycastHit2D();
        var dir = direction.normalized;
        foreach (var box in Object.FindObjectsOfType<BoxCollider2D>()) {
            if (!box.enabled || (layerMask & 1 << box.gameObject.layer) == 0) continue;
            float near = 0, far = distance;
            if (Slab(origin.x, dir.x, box.min.x, box.max.x, ref near, ref far)
                && Slab(origin.y, dir.y, box.min.y, box.max.y, ref near, ref far)) {
                distance = near;
                hit.transform = box.transform;
            }
        }
        return hit;
    }

    static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far) {
        if (MathF.Abs(dir) < 1e-6f) return origin >= min && origin <= max;
        float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
        near = MathF.Max(near, MathF.Min(t1, t2));
        far = MathF.Min(far, MathF.Max(t1, t2));
        return near <= far;
    }
}
