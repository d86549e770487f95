using UnityEngine;

public class StartGame : MonoBehaviour {
    /**
     * used to load the starting level
     * */
    public void loadGame(string level1)
    {
        // The scene is loaded by the name passed in, so it must be listed in the build settings.
        Application.LoadLevel(level1);
    }
}
