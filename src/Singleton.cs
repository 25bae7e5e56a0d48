/// <summary>
/// 单例基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T:new()
{
    /// <summary>
    /// One object per closed generic type, so each T gets its own field.
    /// </summary>
    private static T instance;
    public static T Instance
    {
        get
        {
            // A new T is built only when nothing is cached yet.
            instance = instance == null ? new T() : instance;
            return instance;
        }
    }
}
