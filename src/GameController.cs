using UnityEngine;

/// <summary>
/// The level scene's controller (its HUD is a child); counts the stars collected in the level.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public int StarCount { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void AddStartCount()
    {
        StarCount++;
    }
}
