/// <summary>
/// The video button's pulse: the same bounce as the red point, started when it is enabled.
/// </summary>
public class PlayButtonAnim : RedPointAnim
{
}
