/*
 * Picks the art for a chapter. A fixed table maps chapter ids to one of six themes. The properties
 * read the current chapter from SaveDateCtrl and load the terrain material, background or comic
 * sprite from Resources, using a path built from the theme name or the id.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextureConfig {
    public enum TextureType {
        Park,
        Desert,
        Factory,
        Street,
        Kitchen,
        Villa
    }

    private Dictionary<int, TextureType> textureType;

    public TextureConfig() {
        textureType = new Dictionary<int, TextureType> {
            { 0, TextureType.Park },
            { 1, TextureType.Desert },
            { 2, TextureType.Desert },
            { 3, TextureType.Factory },
            { 4, TextureType.Street },
            { 5, TextureType.Street },
            { 6, TextureType.Kitchen },
            { 7, TextureType.Street },
            { 8, TextureType.Park },
            { 9, TextureType.Villa },
            { 10, TextureType.Park },
            { 11, TextureType.Villa },
            { 12, TextureType.Kitchen },
            { 13, TextureType.Factory },
            { 14, TextureType.Desert },
            { 15, TextureType.Desert }
        };
    }

    public Ferr2DT_Material TerrainTextrue {
        get {
            int id = Singleton<SaveDateCtrl>.Instance.GetChapter();
            // The id wraps over the 16 table entries, so chapter 17 gives key 1 and loads
            // Terrain_Desert_Fixed. A negative id keeps its sign under % and finds no key.
            return Resources.Load<Ferr2DT_Material>("TerrainMaterials/Fixed/Terrain_" + textureType[id % textureType.Count] + "_Fixed");
        }
    }

    public Sprite BackGroundTextrue {
        get {
            int id = Singleton<SaveDateCtrl>.Instance.GetChapter();
            return Resources.Load<Sprite>("Sprites/ChapterBg/Background_" + textureType[id % textureType.Count]);
        }
    }

    public Sprite ComicTextrue {
        get {
            int id = Singleton<SaveDateCtrl>.Instance.GetChapter();
            // The comic path uses the raw chapter id and does not wrap through the theme table.
            return Resources.Load<Sprite>("Sprites/Comics/Comic_" + id);
        }
    }

    public Sprite ChapterTextrue(int id) {
        return Resources.Load<Sprite>("Sprites/ChapterBg/Background_" + textureType[id % textureType.Count]);
    }
}
