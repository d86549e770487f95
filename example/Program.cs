// The host: registers the scenes, presses the menu's start button, then plays from standard input.
// Each line "H V J N" holds the Horizontal, Vertical and Jump axes for N steps of 0.02 s; after each
// line it prints what the screen would show. The end of input ends the game.
using System.Globalization;
using UnityEngine;

Scenes.Register();
Application.LoadLevel("Menu");
Engine.Step();
UnityEngine.Object.FindObjectsOfType<StartGame>()[0].loadGame("Level1"); // the start button's OnClick
Engine.Step();
Engine.Step(); // Level1's first frame
Show();
for (string line; (line = Console.ReadLine()) != null;) {
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var axes = new float[3];
    int steps = 0;
    bool read = words.Length == 4 && int.TryParse(words[3], out steps);
    for (int i = 0; read && i < 3; i++)
        read = float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out axes[i]);
    if (!read) {
        Console.WriteLine("Controls: H V J N (Horizontal, Vertical and Jump, -1 to 1, held for N steps of 0.02 s)");
        continue;
    }
    Input.SetAxis("Horizontal", axes[0]);
    Input.SetAxis("Vertical", axes[1]);
    Input.SetAxis("Jump", axes[2]);
    for (int i = 0; i < steps; i++) Engine.Step();
    Show();
}

static void Show() {
    Console.WriteLine("== " + Application.loadedLevelName);
    var player = GameObject.FindGameObjectWithTag("Player");
    if (player == null) return;
    var at = player.transform.position;
    Console.WriteLine("Player at " + (Vector2)at);
    foreach (var text in UnityEngine.Object.FindObjectsOfType<GUIText>().Where(text => text.enabled))
        Console.WriteLine(text.text);
    foreach (var icon in UnityEngine.Object.FindObjectsOfType<GUITexture>())
        Console.WriteLine(icon.name + (icon.enabled ? ": shown" : ": hidden"));
    var near = UnityEngine.Object.FindObjectsOfType<Collider2D>()
        .Where(box => box.enabled && box.gameObject != player && box.transform.parent != player.transform)
        .Where(box => Vector3.Distance(box.transform.position, at) <= 20)
        .Select(box => box.name + " " + (Vector2)box.transform.position
            + (box.GetComponent<Renderer>() is { enabled: false } ? " hidden" : ""));
    Console.WriteLine("Near: " + string.Join(", ", near));
}
