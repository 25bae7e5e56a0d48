using System.Collections.Generic;

/// <summary>
/// One level of the config: its id and the gems its first, second and third star pay.
/// </summary>
public class LevelConfig
{
    public int id;
    public List<int> diamond_output;
}
