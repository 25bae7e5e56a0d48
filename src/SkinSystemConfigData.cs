/*
 * Groups skin config entries into four lists: cat_hats, cat_clothers, cat_themes and cat_traceses.
 * The constructor creates each list empty, so callers can add entries without checking for null.
 */
using System.Collections.Generic;
/// <summary>
/// 皮肤配置数据
/// </summary>
public class SkinSystemConfigData
{
    public List<SkinConfigItemData> cat_hats;
    public List<SkinConfigItemData> cat_clothers;
    public List<SkinConfigItemData> cat_themes;
    public List<SkinConfigItemData> cat_traceses;

    public SkinSystemConfigData()
    {
        cat_hats = new List<SkinConfigItemData>();
        cat_clothers = new List<SkinConfigItemData>();
        cat_themes = new List<SkinConfigItemData>();
        cat_traceses = new List<SkinConfigItemData>();
    }
}
