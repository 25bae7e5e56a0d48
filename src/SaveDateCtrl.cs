using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// The level config, the current chapter and local file writing.
/// </summary>
public class SaveDateCtrl : Singleton<SaveDateCtrl>
{
    private LevelConfigRoot conFigRoot;

    /// <summary>
    /// Read from Resources/Config/level_config on first use.
    /// </summary>
    public LevelConfigRoot ConFigRoot
    {
        get
        {
            if (conFigRoot == null)
            {
                conFigRoot = JsonMapper.ToObject<LevelConfigRoot>(Resources.Load<TextAsset>("Config/level_config").text);
            }
            return conFigRoot;
        }
    }

    /// <summary>
    /// The chapter being played or shown; the level select steps it.
    /// </summary>
    public int CurrentChapter { get; set; }

    /// <summary>
    /// The config id of a level: the level number itself.
    /// </summary>
    public int GetCurrentLevelIndex(int level)
    {
        return level;
    }

    public int GetChapter()
    {
        return CurrentChapter;
    }

    /// <summary>
    /// Writes json to folder/fileName, making the folder if needed; an existing file is replaced.
    /// </summary>
    public void WriteLocal(string json, string folder, string fileName)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, fileName), json);
    }

    /// <summary>
    /// The Resources path of the current level's guide prefab, e.g. level 3 gives
    /// "Prefabs/Guides/DrawLineGuides/Guide_3" (the name StyleGuideLogic uses for scene Game3).
    /// </summary>
    public string GetLevelGuidePrefab()
    {
        return "Prefabs/Guides/DrawLineGuides/Guide_" + UserBehaviour.Instance.UserData.CurrentLevel;
    }
}
