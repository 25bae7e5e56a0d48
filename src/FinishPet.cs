/// <summary>
/// Base of the creatures a level is finished with.
/// </summary>
public class FinishPet : MonoBase
{
    protected virtual void Awake()
    {
    }
}
