using UnityEngine;

/// <summary>
/// Held by the first scene: sets the game's systems going before any screen uses them. The saved
/// skin lists get the catalogue's new items (Common owned) and expired trials go back to Common.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Awake()
    {
        Singleton<SkinSystemCtrl>.Instance.UpdateData();
        Singleton<SkinSystemCtrl>.Instance.Check_TimeLimit_Item();
    }
}
