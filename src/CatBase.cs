/// <summary>
/// Subclass of FinishPet that adds no members or behaviour of its own.
/// </summary>
public class CatBase : FinishPet
{
    
}
