/*
 * Keeps the player's skin state (per-category item lists plus the equipped hat, clothes, block
 * fill and trace) and answers price, lookup and random-offer queries against a JSON config read
 * from Resources. The singleton's constructor loads the config first, then asks
 * CatIdleSerializeField for stored skin data, falling back to empty data, and then resets the
 * per-category random-pick markers. Each random-offer method keeps only the items in the Lock
 * state and picks one, avoiding the previous pick whenever more than one candidate remains.
 * SetCurrenSkin writes the equipped choice into SkinData, and the material and texture properties
 * read it back to build asset paths.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using System;

public class SkinSystemData
{
    public List<Skin_Item_Data> Skin_Hats;//毛毛帽子

    public List<Skin_Item_Data> Skin_Clothers;//毛毛衣服

    public List<Skin_Item_Data> Skin_Theme;

    public List<Skin_Item_Data> Skin_Traces;
    /// <summary>
    /// Creating the four item lists here means the Find and FindAll calls in SkinSystemModel work
    /// on fresh data instead of hitting null lists.
    /// </summary>
    public SkinSystemData()
    {
        //皮肤数据
        Skin_Hats = new List<Skin_Item_Data>();
        Skin_Clothers = new List<Skin_Item_Data>();
        Skin_Theme = new List<Skin_Item_Data>();
        Skin_Traces = new List<Skin_Item_Data>();
    }
    /// <summary>
    /// Unlike the Skin_* item lists, these int lists are not created in the constructor, so they
    /// stay null until something assigns them.
    /// </summary>
    public List<int> Cat_Hats;//帽子列表

    public List<int> Cat_Clothers;//衣服列表

    public List<int> BlockFills;//方块列表

    public List<int> Traceses;//拖尾列表
    /// <summary>
    /// 是否有引导界面
    /// </summary>
    public bool IsHasGuide { get; set; }

    /// <summary>
    /// 猫猫帽子数据
    /// </summary>
    public CatHatsType CatHats { get; set; }
    /// <summary>
    /// 猫猫衣服数据
    /// </summary>
    public CatClothersType CatClothers { get; set; }
    /// <summary>
    /// 方块样式数据
    /// </summary>
    public BlockFillType BlockFill { get; set; }
    /// <summary>
    /// 拖尾样式数据
    /// </summary>
    public TraceType Traces { get; set; }
}

/// <summary>
/// 用户皮肤系统数据模型
/// </summary>
public class SkinSystemModel : Singleton<SkinSystemModel>
{
    public SkinSystemModel()
    {
        // A missing or malformed skin_list asset makes the constructor throw, before any skin data
        // is loaded.
        Config = JsonMapper.ToObject<SkinSystemConfigData>
            (Resources.Load<TextAsset>("Config/skin_list").text);

        SkinData = Singleton<CatIdleSerializeField>.Instance.DeserializationSkinData();
        // A null result falls back to fresh data, so SkinData is non-null after construction.
        if (SkinData == null)
        {
            //初始化本地皮肤数据
            SkinData = new SkinSystemData();
        }
        // Must run before any random-offer call, because those methods read the ID of each marker.
        InitSkinConfigItemData();
    }
    public SkinSystemData SkinData { get; set; }

    public SkinSystemConfigData Config { get; set; }
    public void Init()
    {


    }
    /// <summary>
    /// 方块材质
    /// </summary>
    public Material FillMaterial
    {
        get
        {
            // The path ends in the enum name of the equipped fill, so material asset names must
            // match BlockFillType names; Resources.Load gives null when nothing is found.
            return Resources.Load<Material>(string.Format("Materials/Draw_Fill/{0}", SkinData.BlockFill));
        }
    }
    /// <summary>
    /// 方块贴图
    /// </summary>
    public Texture2D FillTexture
    {
        get
        {
            // Same lookup as FillMaterial but under Textures: "Textures/Draw_Fill/" followed by
            // the enum name.
            return Resources.Load<Texture2D>(string.Format("Textures/Draw_Fill/") + SkinData.BlockFill);
        }
    }

    /// <summary>
    /// 拖尾材质
    /// </summary>
    public Material TracesMaterial
    {
        get
        {
            return Resources.Load<Material>(string.Format("Materials/Traces_Effect/{0}", SkinData.Traces));
        }
    }

    /// <summary>
    /// 获取衣服猫猫的价格
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public double GetClothersPrice(int type)
    {
        // Assumes cat_clothers has an entry with this id.
        return Config.cat_clothers.Find(p => p.id == type).price;
    }
    /// <summary>
    /// 获取帽子猫猫的价格
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public double GetHatsPrice(int type)
    {
        return Config.cat_hats.Find(p => p.id == type).price;
    }
    /// <summary>
    /// 获取方块的价格
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public double GetFillsPrice(int type)
    {
        // Block-fill prices live in the cat_themes list, because themes and block fills share ids
        // (see Themes_Random_Item).
        return Config.cat_themes.Find(p => p.id == type).price;
    }
    /// <summary>
    /// 获取拖尾的价格
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public double GetTracesPrice(int type)
    {

        return Config.cat_traceses.Find(p => p.id == type).price;
    }
    /// <summary>
    /// 本地是否拥购买该ID
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Skin_Item_Data GetLocalHatsData(int id)
    {

        // Returns null when the id is not in the saved hat list, since Skin_Item_Data is a
        // reference type.
        return SkinData.Skin_Hats.Find(p => p.ID == id);
    }
    /// <summary>
    /// Last item offered per category, used so that two calls in a row do not offer the same item
    /// when there is another choice.
    /// </summary>
    Skin_Item_Data hats_Random_Item;
    Skin_Item_Data themes_Random_Item;
    Skin_Item_Data clothers_Random_Item;
    Skin_Item_Data traceses_Random_Item;

    public void InitSkinConfigItemData()
    {
        hats_Random_Item = new Skin_Item_Data();
        themes_Random_Item = new Skin_Item_Data();
        clothers_Random_Item = new Skin_Item_Data();
        traceses_Random_Item = new Skin_Item_Data();
    }
    public bool IsHasOther_Hats()
    {
        // True when at least one hat is still in the Lock state.
        return SkinData.Skin_Hats.FindAll(p => p.State == (int)SkinItemState.Lock).Count > 0;
    }
    /// <summary>
    /// Returns null when nothing is locked. Example: locked ids 3, 5 and 7 with 5 offered last; a
    /// draw of 5 repeats until 3 or 7 comes up. With a single locked item, that item is returned
    /// even if it was the last pick.
    /// </summary>
    public Random_Skin_Data Hats_Random_Item()
    {
        List<Skin_Item_Data> skin_Hats = SkinData.Skin_Hats.FindAll(p => p.State == (int)SkinItemState.Lock);

        if (skin_Hats.Count == 0)
        {
            return null;
        }
        Skin_Item_Data item = null;
        do
        {
            // The int overload of Random.Range excludes the upper bound, so the index runs from 0
            // to Count-1.
            item = skin_Hats[UnityEngine.Random.Range(0, skin_Hats.Count)];
        } while (item.ID == hats_Random_Item.ID && skin_Hats.Count > 1);

        // Stored so the next call can avoid repeating this item.
        hats_Random_Item = item;

        // Asset_Name is the CatHatsType name for the id, so item ids must match enum values; an
        // undefined value gives the number as text.
        return new Random_Skin_Data()
        {
            ID = item.ID,
            Asset_Name = ((CatHatsType)(item.ID)).ToString(),
            price = GetHatsPrice(item.ID)
        };
    }

    public bool IsHasOther_Clothers()
    {
        return SkinData.Skin_Clothers.FindAll(p => p.State == (int)SkinItemState.Lock).Count > 0;
    }
    /// <summary>
    /// Same selection as Hats_Random_Item, using the clothes list, the CatClothersType names and
    /// the clothes prices.
    /// </summary>
    public Random_Skin_Data Clothers_Random_Item()
    {
        List<Skin_Item_Data> skin_Clothers = SkinData.Skin_Clothers.FindAll(p => p.State == (int)SkinItemState.Lock);

        if (skin_Clothers.Count == 0)
        {
            return null;
        }
        Skin_Item_Data item = null;
        do
        {
            item = skin_Clothers[UnityEngine.Random.Range(0, skin_Clothers.Count)];
        } while (item.ID == clothers_Random_Item.ID && skin_Clothers.Count > 1);

        clothers_Random_Item = item;

        return new Random_Skin_Data()
        {
            ID = item.ID,
            Asset_Name = ((CatClothersType)(item.ID)).ToString(),
            price = GetClothersPrice(item.ID)
        };
    }

    public bool IsHasOther_Themes()
    {
        return SkinData.Skin_Theme.FindAll(p => p.State == (int)SkinItemState.Lock).Count > 0;
    }
    /// <summary>
    /// Themes map to BlockFillType names and take their price from GetFillsPrice.
    /// </summary>
    public Random_Skin_Data Themes_Random_Item()
    {

        List<Skin_Item_Data> skin_Theme = SkinData.Skin_Theme.FindAll(p => p.State == (int)SkinItemState.Lock);
        if (skin_Theme.Count == 0)
        {
            return null;
        }
        Skin_Item_Data item = null;
        do
        {
            item = skin_Theme[UnityEngine.Random.Range(0, skin_Theme.Count)];
        } while (item.ID == themes_Random_Item.ID && skin_Theme.Count > 1);

        themes_Random_Item = item;

        return new Random_Skin_Data()
        {
            ID = item.ID,
            Asset_Name = ((BlockFillType)(item.ID)).ToString(),
            price = GetFillsPrice(item.ID)
        };
    }
    public bool IsHasOther_Traceses()
    {
        return SkinData.Skin_Traces.FindAll(p => p.State == (int)SkinItemState.Lock).Count > 0;
    }
    /// <summary>
    /// Same pattern for traces, using TraceType names and the trace prices.
    /// </summary>
    public Random_Skin_Data Traceses_Random_Item()
    {
        List<Skin_Item_Data> skin_Traceses = SkinData.Skin_Traces.FindAll(p => p.State == (int)SkinItemState.Lock);
        if (skin_Traceses.Count == 0)
        {
            return null;
        }
        Skin_Item_Data item = null;
        do
        {
            item = skin_Traceses[UnityEngine.Random.Range(0, skin_Traceses.Count)];
        } while (item.ID == traceses_Random_Item.ID && skin_Traceses.Count > 1);

        traceses_Random_Item = item;

        return new Random_Skin_Data()
        {
            ID = item.ID,
            Asset_Name = ((TraceType)(item.ID)).ToString(),
            price =  GetTracesPrice(item.ID)
        };
    }
    /// <summary>
    /// 获取指定类型和ID的皮肤Item数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public Skin_Item_Data GetSkinItem(Skin_Type type, int id)
    {
        Skin_Item_Data item = null;
        // Returns null when the id is not stored or the type has no case.
        switch (type)
        {
            case Skin_Type.Hats:
                item = SkinData.Skin_Hats.Find(p => p.ID == id);
                break;
            case Skin_Type.Clothers:
                item = SkinData.Skin_Clothers.Find(p => p.ID == id);
                break;
            case Skin_Type.Themes:
                item = SkinData.Skin_Theme.Find(p => p.ID == id);
                break;
            case Skin_Type.Traces:
                item = SkinData.Skin_Traces.Find(p => p.ID == id);
                break;
            default:
                break;
        }
        return item;
    }

    /// <summary>
    /// Enum.Parse is case-sensitive and throws ArgumentException unless ItemType is an enum name or
    /// a numeric string. This changes only the in-memory SkinData.
    /// </summary>
    public void SetCurrenSkin(Skin_Type type, string ItemType)
    {
        switch (type)
        {
            case Skin_Type.Hats:
                SkinData.CatHats =  (CatHatsType)System.Enum.Parse(typeof(CatHatsType), ItemType);
                break;
            case Skin_Type.Clothers:
                SkinData.CatClothers = (CatClothersType)System.Enum.Parse(typeof(CatClothersType), ItemType);
                break;
            case Skin_Type.Themes:
                SkinData.BlockFill = (BlockFillType)System.Enum.Parse(typeof(BlockFillType), ItemType);
                break;
            case Skin_Type.Traces:
                SkinData.Traces = (TraceType)System.Enum.Parse(typeof(TraceType), ItemType);
                break;
            default:
                break;
        }
    }
}
