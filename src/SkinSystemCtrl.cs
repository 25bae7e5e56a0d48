/*
 * Keeps the saved skin records in SkinSystemModel in line with the skin config and with what the
 * player owns. UpdateData appends a record for each config entry beyond the saved count in all
 * four categories, then Iteration marks the owned IDs Active. Save_LimitedTime_Skin stamps an item
 * as time-limited with the current time and raises the shop red-point flag, which SkinShop clears
 * in Start. Check_TimeLimit_Item later locks an equipped time-limited item one day after its stamp
 * and falls back to the Common skin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class SkinSystemCtrl : Singleton<SkinSystemCtrl>
{
    /// <summary>
    /// The model singleton captured at construction; UpdateData, Iteration and Check_TimeLimit_Item
    /// read and write its Config and SkinData.
    /// </summary>
    SkinSystemModel model;


    public SkinSystemCtrl()
    {
        model = Singleton<SkinSystemModel>.Instance;
    }

    public void UpdateData()
    {
        // 获取配置
        var _config = model.Config;
        var _data = model.SkinData;
        // 获取物体个数
        var _catClothersList = _config.cat_clothers;
        var _catHatsList = _config.cat_hats;
        var _themesList = _config.cat_themes;
        var _traceses = _config.cat_traceses;

        // Records are matched to config entries by position: only entries past the saved count are
        // added, existing records keep their state, and nothing is removed. Example: 3 saved
        // clothes and 5 in the config add records for config[3] and config[4].
        if (_catClothersList.Count > _data.Skin_Clothers.Count)
        {
            // 更新数据
            for (int i = _data.Skin_Clothers.Count; i < _catClothersList.Count; i++)
            {
                // The record for config index 0 starts Active and all later ones start Lock; index
                // 0 is reached only when the saved list is empty.
                Skin_Item_Data skin = new Skin_Item_Data
                {
                    ID = _catClothersList[i].id,
                    State = (i == 0) ? (int)SkinItemState.Active : (int)SkinItemState.Lock
                };
                _data.Skin_Clothers.Add(skin);
            }
        }
        if (_catHatsList.Count > _data.Skin_Hats.Count)
        {
            for (int i = _data.Skin_Hats.Count; i < _catHatsList.Count; i++)
            {
                Skin_Item_Data skin = new Skin_Item_Data
                {
                    ID = _catHatsList[i].id,
                    State = (i == 0) ? (int)SkinItemState.Active : (int)SkinItemState.Lock
                };
                _data.Skin_Hats.Add(skin);
            }
        }
        if (_themesList.Count > _data.Skin_Theme.Count)
        {
            for (int i = _data.Skin_Theme.Count; i < _themesList.Count; i++)
            {
                Skin_Item_Data skin = new Skin_Item_Data
                {
                    ID = _themesList[i].id,
                    State = (i == 0) ? (int)SkinItemState.Active : (int)SkinItemState.Lock
                };
                _data.Skin_Theme.Add(skin);
            }
        }
        if (_traceses.Count > _data.Skin_Traces.Count)
        {
            for (int i = _data.Skin_Traces.Count; i < _traceses.Count; i++)
            {
                Skin_Item_Data skin = new Skin_Item_Data
                {
                    ID = _traceses[i].id,
                    State = (i == 0) ? (int)SkinItemState.Active : (int)SkinItemState.Lock
                };
                _data.Skin_Traces.Add(skin);
            }
        }
        // Runs after the appends so the owned IDs can find their newly added records.
        Iteration();
    }

    /// <summary>
    /// 检测限时皮肤
    /// </summary>
    public void Check_TimeLimit_Item()
    {
        // Only the equipped item of each category is checked; unequipped time-limited items keep
        // their state here.
        var _item = model.GetSkinItem(Skin_Type.Hats, (int)model.SkinData.CatHats);
        if (_item.State == (int)SkinItemState.TimeLimit)
        {
            DateTime _getTime = DateTime.Parse(_item.Get_Time);
            DateTime _nowTime = DateTime.Now;
            // The item expires once the current time reaches the stamp plus one day; an item
            // granted at 10:00 locks from 10:00 the next day. The equipped choice then becomes
            // Common.
            if (_nowTime.CompareTo(_getTime.AddDays(1)) >= 0)
            {
                _item.State = (int)SkinItemState.Lock;
                model.SkinData.CatHats = CatHatsType.Common;
            }
        }
        _item = model.GetSkinItem(Skin_Type.Clothers, (int)model.SkinData.CatClothers);
        if (_item.State == (int)SkinItemState.TimeLimit)
        {
            DateTime _getTime = DateTime.Parse(_item.Get_Time);
            DateTime _nowTime = DateTime.Now;
            if (_nowTime.CompareTo(_getTime.AddDays(1)) >= 0)
            {
                _item.State = (int)SkinItemState.Lock;
                model.SkinData.CatClothers = CatClothersType.Common;
            }
        }
        _item = model.GetSkinItem(Skin_Type.Themes, (int)model.SkinData.BlockFill);
        if (_item.State == (int)SkinItemState.TimeLimit)
        {
            DateTime _getTime = DateTime.Parse(_item.Get_Time);
            DateTime _nowTime = DateTime.Now;
            if (_nowTime.CompareTo(_getTime.AddDays(1)) >= 0)
            {
                _item.State = (int)SkinItemState.Lock;
                model.SkinData.BlockFill = BlockFillType.Common;
            }
        }
        _item = model.GetSkinItem(Skin_Type.Traces, (int)model.SkinData.Traces);
        if (_item.State == (int)SkinItemState.TimeLimit)
        {
            DateTime _getTime = DateTime.Parse(_item.Get_Time);
            DateTime _nowTime = DateTime.Now;
            if (_nowTime.CompareTo(_getTime.AddDays(1)) >= 0)
            {
                _item.State = (int)SkinItemState.Lock;
                model.SkinData.Traces = TraceType.Common;
            }
        }

    }

    void Iteration()
    {
        List<int> skinHats = model.SkinData.Cat_Hats;
        // 寻找皮肤库中所有包含皮肤Id 的皮肤 修改其状态为1   皮肤可用
        if (skinHats != null && skinHats.Count > 1)
        {
            // Runs only when the owned list holds at least two IDs; each ID is looked up by ID,
            // not by position, in the matching record list.
            for (int i = 0; i < skinHats.Count; i++)
            {
                var item = model.SkinData.Skin_Hats.Find(p => p.ID == skinHats[i]);
                item.State = (int)SkinItemState.Active;
            }
        }

        var skinClothers = model.SkinData.Cat_Clothers;
        if (skinClothers != null && skinClothers.Count > 1)
        {
            for (int i = 0; i < skinClothers.Count; i++)
            {
                var item = model.SkinData.Skin_Clothers.Find(p => p.ID == skinClothers[i]);
                item.State = (int)SkinItemState.Active;
            }
        }

        //blockfill
        var blockfill = model.SkinData.BlockFills;
        if (blockfill != null && blockfill.Count > 1)
        {
            for (int i = 0; i < blockfill.Count; i++)
            {
                var item = model.SkinData.Skin_Theme.Find(p => p.ID == blockfill[i]);
                item.State = (int)SkinItemState.Active;
            }
        }

        //traces
        var traceses = model.SkinData.Traceses;
        if (traceses != null && traceses.Count > 1)
        {
            for (int i = 0; i < traceses.Count; i++)
            {
                var item = model.SkinData.Skin_Traces.Find(p => p.ID == traceses[i]);
                item.State = (int)SkinItemState.Active;
            }
        }
        blockfill = null;
        traceses = null;
        skinHats = null;
        skinClothers = null;
    }

    public void Save_LimitedTime_Skin(Skin_Type type, int id)
    {
        // Set for every type, including one that matches no case and so changes no record.
        GlobalVariables.showShopRedPoint = true;

        switch (type)
        {
            case Skin_Type.Hats:
                // The record is looked up by ID, so it must already exist; UpdateData adds one for
                // each config entry.
                var item = Singleton<SkinSystemModel>.Instance.SkinData.Skin_Hats.Find(p => p.ID == id);
                item.State = (int)SkinItemState.TimeLimit;
                // This text is what Check_TimeLimit_Item parses to start the one-day window.
                item.Get_Time = DateTime.Now.ToString();

                break;
            case Skin_Type.Clothers:
                var clothersItem = Singleton<SkinSystemModel>.Instance.SkinData.Skin_Clothers.Find(p => p.ID == id);
                clothersItem.State = (int)SkinItemState.TimeLimit;
                clothersItem.Get_Time = DateTime.Now.ToString();
                break;
            case Skin_Type.Themes:
                var themeItem = Singleton<SkinSystemModel>.Instance.SkinData.Skin_Theme.Find(p => p.ID == id);
                themeItem.State = (int)SkinItemState.TimeLimit;
                themeItem.Get_Time = DateTime.Now.ToString();
                break;
            case Skin_Type.Traces:
                var traceItem = Singleton<SkinSystemModel>.Instance.SkinData.Skin_Traces.Find(p => p.ID == id);
                traceItem.State = (int)SkinItemState.TimeLimit;
                traceItem.Get_Time = DateTime.Now.ToString();
                break;
            default:
                break;
        }
    }
}
