using UnityEngine;

/// <summary>
/// A joint that other objects can be bound to.
/// </summary>
public interface IJoint
{
    void Binding(GameObject other);
}
