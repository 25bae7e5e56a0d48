using UnityEngine.SceneManagement;

/// <summary>
/// Goes between the game's screens.
/// </summary>
public static class SceneNavigator
{
    /// <summary>
    /// Loads the level list scene. The two flags' meanings are not told by the callers (they pass
    /// true, true); the plain load does not use them.
    /// </summary>
    public static void GotoLevelList(bool flag1, bool flag2)
    {
        SceneManager.LoadScene("LevelListScene");
    }
}
