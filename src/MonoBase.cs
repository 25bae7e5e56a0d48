using UnityEngine;

/// <summary>
/// The game's component base: every game component derives from it and adds its own messages.
/// </summary>
public class MonoBase : MonoBehaviour
{
}
