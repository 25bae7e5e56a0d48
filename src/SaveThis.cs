using System;
using UnityEngine;

public class SaveThis : MonoBase
{
    string _name = string.Empty;
    void Awake()
    {
        // A clone's key is the name up to the first '(', so "Door(Clone)" is stored as "Door".
        _name = gameObject.name.Contains("(Clone)") ? gameObject.name.Split('(')[0] : gameObject.name;
        
        // A second object with the same key fails to register; the exception is only written out,
        // and the first entry remains.
        try {
            Singleton<GameItemBin>.Instance.GameItemMonoDic.Add(_name,gameObject);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
        
        
    }

    void OnDestroy()
    {
        
        try {
            // Removes by name, so destroying either of two same-named objects removes the shared
            // entry.
            Singleton<GameItemBin>.Instance.GameItemMonoDic.Remove(_name);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
        
    }
}
