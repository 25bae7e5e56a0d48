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
            // Removes the entry only if it is this object's, not that of an earlier one of the
            // same name.
            GameObject registered;
            if (Singleton<GameItemBin>.Instance.GameItemMonoDic.TryGetValue(_name, out registered) && registered == gameObject)
                Singleton<GameItemBin>.Instance.GameItemMonoDic.Remove(_name);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
        
    }
}
