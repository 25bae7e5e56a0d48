/*
 * Keeps a single EditorHint instance alive across scene loads.
 */
using UnityEngine;

public class EditorHint : MonoSingleton<EditorHint>
{
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
