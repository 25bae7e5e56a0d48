using System.Collections.Generic;

/// <summary>
/// The levels' config, read from Config/level_config.
/// </summary>
public class LevelConfigRoot
{
    public List<LevelConfig> levels;
}
