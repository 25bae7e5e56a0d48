using UnityEngine.SceneManagement;

/// <summary>
/// The level being played: its chapter art, whether the style guide is up, retrying.
/// </summary>
public class GameCtrl : Singleton<GameCtrl>
{
    public TextureConfig TextureConfig { get; private set; }

    /// <summary>
    /// True while a StyleGuideDialog is open.
    /// </summary>
    public bool IsHasStyleGuide { get; set; }

    public GameCtrl()
    {
        TextureConfig = new TextureConfig();
    }

    /// <summary>
    /// Starts the level again by reloading the active scene.
    /// </summary>
    public void RetryLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
