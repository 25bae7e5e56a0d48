using UnityEngine;

/// <summary>
/// A rope: its segments are its children, the first one being its head.
/// </summary>
public class Rope : MonoBehaviour
{
}
