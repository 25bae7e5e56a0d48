using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level scene's controller (its HUD is a child); counts the stars collected in the level and,
/// when the level is won, shows the level result with them.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public int StarCount { get; private set; }

    private void Awake()
    {
        Instance = this;
        // Level scene GameN plays level N.
        UserBehaviour.Instance.UserData.CurrentLevel = int.Parse(SceneManager.GetActiveScene().name.Replace("Game", ""));
        Singleton<EventManager>.Instance.AddListenEvent(EventsType.GAME_WIN, GameWin);
    }

    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.RemoveListenEvent(EventsType.GAME_WIN, GameWin);
    }

    public void AddStartCount()
    {
        StarCount++;
    }

    private void GameWin()
    {
        UserData data = UserBehaviour.Instance.UserData;
        int lastStarNum;
        data.LevelStars.TryGetValue(data.CurrentLevel, out lastStarNum);
        MonoSingleton<DialogUtil>.Instance.ShowDialog("LevelResultDialog", false, false, new LevelResultContext { starNum = StarCount, lastStarNum = lastStarNum });
        data.LevelStars[data.CurrentLevel] = Mathf.Max(StarCount, lastStarNum);
    }
}
