using System.Collections.Generic;

/// <summary>
/// The player's progress.
/// </summary>
public class UserData
{
    /// <summary>
    /// The level being played; level N is the scene "GameN".
    /// </summary>
    public int CurrentLevel = 1;

    /// <summary>
    /// The best stars won in each level, by level number.
    /// </summary>
    public Dictionary<int, int> LevelStars = new Dictionary<int, int>();
}
