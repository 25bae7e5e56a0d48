/// <summary>
/// What the level result dialog is shown with: the stars just earned and the best saved before.
/// </summary>
public class LevelResultContext : DialogContext
{
    public int starNum;
    public int lastStarNum;
}
