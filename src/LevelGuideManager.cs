/*
 * Loads guide prefabs from Resources by the name given, with each kind of guide in its own folder
 * under Prefabs/Guides, through one shared instance.
 */
using UnityEngine;

public class LevelGuideManager {
    private static LevelGuideManager instance;
    public static LevelGuideManager Instance {
        get {
            // The instance is created on first access, and every later call returns that same
            // instance.
            if (instance == null) {
                instance = new LevelGuideManager();
            }
            return instance;
        }
    }
    public GameObject GetLevelPrefab(string guideName) {
        return Resources.Load<GameObject>("Prefabs/Guides/DrawLineGuides/" + guideName);
    }
    public GameObject GetStyleGuidePrefab(string guideName) {
        return Resources.Load<GameObject>("Prefabs/Guides/StyleGuides/" + guideName);
    }
    public GameObject GetSceneShapeRootPrefab(string guideName)
    {
        return Resources.Load<GameObject>("Prefabs/Guides/GuideShapeRoot/" + guideName);
    }
}
