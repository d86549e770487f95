// Stand-in for the Unity engine: Animator, AudioSource, Renderer, SpriteRenderer, GUIText, GUITexture.
// Nothing is drawn or heard; the host reads their state.
namespace UnityEngine;

public class Animator : Behaviour {
    Dictionary<string, object> parameters = new();

    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetInteger(string name, int value) => parameters[name] = value;
    public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
    public int GetInteger(string name) => parameters.TryGetValue(name, out var value) ? (int)value : 0;

    internal override Component Copy() {
        var copy = (Animator)base.Copy();
        copy.parameters = new Dictionary<string, object>(parameters);
        return copy;
    }
}

public class AudioSource : Behaviour {
    public float pitch = 1;
    public bool isPlaying { get; private set; }

    /// <summary>
    /// Here isPlaying stays true once Play is called; in Unity it turns false again when the clip
    /// finishes.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class Renderer : Component {
    public bool enabled = true;
}

public class SpriteRenderer : Renderer {
}

public class GUIText : Behaviour {
    public string text = "";
    public Color color;
}

public class GUITexture : Behaviour {
}
