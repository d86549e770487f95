// Stand-in for the Unity engine, the host's side: the loaded scene, the step loop and the box physics.
// One step is one 0.02 s frame: Start, FixedUpdate, physics, Update, due destroys, then a level load.
using System.Reflection;

namespace UnityEngine;

public static class Engine {
    internal const float stepTime = 0.02f;
    internal static readonly List<GameObject> scene = new();
    internal static readonly List<(Object obj, float due)> doomed = new();
    static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new();
    static int steps;

    // host: an object outside the scene, to be copied by Instantiate
    public static GameObject Prefab(string name) {
        var prefab = new GameObject(name);
        scene.Remove(prefab);
        return prefab;
    }

    // host: empties the scene
    public static void Clear() {
        scene.Clear();
        doomed.Clear();
        contacts.Clear();
    }

    public static void Step() {
        for (int i = 0; i < scene.Count; i++) // objects made by a Start start in the same pass
            foreach (var script in Scripts(scene[i]).Where(script => !script.started)) {
                script.started = true;
                Call(script, "Start");
            }
        SendAll("FixedUpdate");
        Simulate();
        SendAll("Update");
        foreach (var due in doomed.Where(d => d.due <= Time.time).ToList()) {
            doomed.Remove(due);
            if (due.obj is GameObject go) scene.Remove(go);
            else if (due.obj is Component component) component.gameObject.components.Remove(component);
        }
        Time.time = ++steps * stepTime;
        if (Application.levelToLoad != null) Application.LoadRequested();
    }

    static MonoBehaviour[] Scripts(GameObject go) => go.components.OfType<MonoBehaviour>().ToArray();

    static void SendAll(string message) {
        foreach (var go in scene.ToArray())
            foreach (var script in Scripts(go).Where(script => script.started))
                Call(script, message);
    }

    static void Send(GameObject go, string message, object argument) {
        foreach (var script in Scripts(go)) Call(script, message, argument);
    }

    // A message is found by name on the script's class or its base classes, private ones too.
    static void Call(MonoBehaviour script, string message, params object[] arguments) {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
            var method = type.GetMethod(message, flags);
            if (method != null) {
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                return;
            }
        }
    }

    static void Simulate() {
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) {
            body.velocity += (body.force + new Vector2(0, -9.81f) * body.gravityScale) * stepTime;
            body.velocity *= 1 / (1 + body.drag * stepTime);
            body.force = Vector2.zero;
            body.transform.position += (Vector3)(body.velocity * stepTime);
        }
        var boxes = Object.FindObjectsOfType<BoxCollider2D>().Where(box => box.enabled).ToArray();
        var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        for (int i = 0; i < boxes.Length; i++)
            for (int j = i + 1; j < boxes.Length; j++) {
                BoxCollider2D a = boxes[i], b = boxes[j];
                float overlapX = MathF.Min(a.max.x, b.max.x) - MathF.Max(a.min.x, b.min.x);
                float overlapY = MathF.Min(a.max.y, b.max.y) - MathF.Max(a.min.y, b.min.y);
                if (overlapX < 0 || overlapY < 0) continue;
                touching.Add((a, b));
                bool met = !contacts.Contains((a, b));
                // Here any two overlapping enabled boxes exchange messages even when neither has a
                // Rigidbody2D; Unity sends contact messages only when at least one of the pair has
                // one.
                if (a.isTrigger || b.isTrigger) {
                    if (met) Both(a, b, "OnTriggerEnter2D");
                    Both(a, b, "OnTriggerStay2D");
                    continue;
                }
                PushOut(a, b, overlapX, overlapY);
                // Only OnCollisionEnter2D is sent for a solid contact here; Unity also sends
                // OnCollisionStay2D while touching and OnCollisionExit2D when the contact ends.
                if (met) {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        foreach (var (a, b) in contacts)
            if (!touching.Contains((a, b)) && (a.isTrigger || b.isTrigger)) Both(a, b, "OnTriggerExit2D");
        contacts = touching;
    }

    static void Both(BoxCollider2D a, BoxCollider2D b, string message) {
        Send(a.gameObject, message, b);
        Send(b.gameObject, message, a);
    }

    // A body is pushed out of a solid box along the shallower axis, its velocity on that axis zeroed.
    static void PushOut(BoxCollider2D a, BoxCollider2D b, float overlapX, float overlapY) {
        var body = a.GetComponent<Rigidbody2D>();
        // When both boxes have a Rigidbody2D only a's is moved here, whereas Unity's solver moves
        // both bodies.
        if (body == null) (a, b, body) = (b, a, b.GetComponent<Rigidbody2D>());
        if (body == null || MathF.Min(overlapX, overlapY) <= 0) return;
        var away = (Vector2)a.transform.position - (Vector2)b.transform.position;
        if (overlapX < overlapY) {
            body.transform.position += new Vector3(away.x < 0 ? -overlapX : overlapX, 0);
            body.velocity.x = 0;
        } else {
            body.transform.position += new Vector3(0, away.y < 0 ? -overlapY : overlapY);
            body.velocity.y = 0;
        }
    }
}
