using LitJson;
using UnityEngine;

/// <summary>
/// Reads the player's saved data.
/// </summary>
public class CatIdleSerializeField : Singleton<CatIdleSerializeField>
{
    /// <summary>
    /// PlayerPrefs key under which the skin data is saved as JSON.
    /// </summary>
    public const string SkinDataKey = "SkinSystemData";

    /// <summary>
    /// The saved skin data, or null when nothing is saved.
    /// </summary>
    public SkinSystemData DeserializationSkinData()
    {
        if (!PlayerPrefs.HasKey(SkinDataKey))
        {
            return null;
        }
        return JsonMapper.ToObject<SkinSystemData>(PlayerPrefs.GetString(SkinDataKey));
    }
}
