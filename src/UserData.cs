/// <summary>
/// The player's progress.
/// </summary>
public class UserData
{
    /// <summary>
    /// The level being played; level N is the scene "GameN".
    /// </summary>
    public int CurrentLevel = 1;
}
