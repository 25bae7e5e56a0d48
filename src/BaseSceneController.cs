/// <summary>
/// Base of a scene's controller component.
/// </summary>
public class BaseSceneController : MonoBase
{
    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDestroy()
    {
    }
}
