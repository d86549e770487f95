// Stand-in for the Unity engine: Input, Time, Application, Random and Debug.
namespace UnityEngine;

public static class Input {
    static readonly Dictionary<string, float> axes = new();

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;

    // host: holds an axis at a value, as a key or stick would
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
}

public static class Time {
    public static float time { get; internal set; }
    public static float deltaTime => Engine.stepTime;
}

public static class Application {
    // host: the scenes by name, each built in code
    public static readonly Dictionary<string, Action> scenes = new();
    public static string loadedLevelName { get; private set; }
    internal static string levelToLoad;

    // The level is loaded at the end of the current step.
    public static void LoadLevel(string name) => levelToLoad = name;

    internal static void LoadRequested() {
        string name = levelToLoad;
        levelToLoad = null;
        Engine.Clear();
        loadedLevelName = name;
        scenes[name]();
    }
}

public static class Random {
    static int currentSeed;
    static System.Random generator = new(0);

    public static int seed {
        get => currentSeed;
        set {
            currentSeed = value;
            generator = new System.Random(value);
        }
    }

    public static float value => (float)generator.NextDouble();
}

public static class Debug {
    public static void Log(object message) => Console.Error.WriteLine(message);
}
