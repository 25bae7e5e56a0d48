/// <summary>
/// The player's data as the game reports it.
/// </summary>
public class UserBehaviour : Singleton<UserBehaviour>
{
    public UserData UserData = new UserData();

    /// <summary>
    /// The current level's name, its scene name, e.g. "Game3".
    /// </summary>
    public string LevelName
    {
        get { return "Game" + UserData.CurrentLevel; }
    }
}
