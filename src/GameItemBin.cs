using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of the level objects marked with SaveThis, by name.
/// </summary>
public class GameItemBin : Singleton<GameItemBin>
{
    public Dictionary<string, GameObject> GameItemMonoDic = new Dictionary<string, GameObject>();
}
