using UnityEngine;

/// <summary>
/// Component singleton: SingleMono finds the one in the scene or creates it; subclasses extend
/// Awake.
/// </summary>
public class MonoSingleton<T> : SingleMono<T> where T : MonoBehaviour
{
    protected virtual void Awake()
    {
    }
}
