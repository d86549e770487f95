// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Rotation is kept but not simulated.
namespace UnityEngine;

public class Object {
    public virtual string name { get; set; }

    public static void Destroy(Object obj, float t = 0) {
        Engine.doomed.Add((obj, Time.time + t));
    }

    public static void DestroyObject(Object obj) {
        Destroy(obj);
    }

    // Copies a GameObject and its components into the scene; the copy starts in the next step.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        var from = (GameObject)original;
        var clone = new GameObject(from.name + "(Clone)") { tag = from.tag, layer = from.layer };
        clone.components.Clear();
        foreach (var component in from.components) {
            var copy = component.Copy();
            copy.gameObject = clone;
            clone.components.Add(copy);
        }
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }

    // The scene's objects of a type, GameObjects or components.
    public static T[] FindObjectsOfType<T>() where T : Object {
        return Engine.scene.SelectMany(go => go.components.Cast<Object>().Prepend(go)).OfType<T>().ToArray();
    }
}

public sealed class GameObject : Object {
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public int layer;

    // host: a new object is in the loaded scene (see Engine.Prefab for one outside it)
    public GameObject(string name) {
        this.name = name;
        AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public Transform transform => GetComponent<Transform>();

    public T AddComponent<T>() where T : Component, new() {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() {
        foreach (var component in components)
            if (component is T found) return found;
        return default;
    }

    public bool CompareTag(string tag) {
        return this.tag == tag;
    }

    public static GameObject FindGameObjectWithTag(string tag) {
        return Engine.scene.Find(go => go.tag == tag);
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public override string name => gameObject.name;

    public T GetComponent<T>() {
        return gameObject.GetComponent<T>();
    }

    public bool CompareTag(string tag) {
        return gameObject.CompareTag(tag);
    }

    internal virtual Component Copy() {
        return (Component)MemberwiseClone();
    }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool started;
}

public class Transform : Component {
    public Transform parent; // host: a child moves with its parent
    public Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Vector3 position {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
    public Quaternion localRotation { get => rotation; set => rotation = value; }
    public Vector3 right => new Vector3(1, 0, 0);
    public Vector3 up => new Vector3(0, 1, 0);
}
