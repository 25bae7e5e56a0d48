/*
 * Shop entry for one block fill theme. Init parses the type name and loads its price and sprite.
 * Start then reads the saved state and, if owned or time-limited, marks the entry selected when it
 * matches the current fill and shows a countdown. Buying checks diamonds and reports the result,
 * selecting stores the fill, and expiry relocks the item and falls back to Common.
 */
using UnityEngine;

public class Shape_Themes_Item : SkinItemBase
{
    private BlockFillType _fillType;

    public override void Init(string type)
    {
        base.Start();
        // Enum.Parse throws if type is not a BlockFillType name; Start and every later lookup key
        // on _fillType, so Init must run before Start.
        _fillType = (BlockFillType)System.Enum.Parse(typeof(BlockFillType), type); //类型

        price = Singleton<SkinSystemModel>.Instance.GetFillsPrice((int)_fillType); //价格
        _priceText.text = price.ToString();

        _image.sprite =
            Resources.Load<Sprite>("Sprites/SkinItem/Themes/" + _fillType); //加载资源

        _image.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 250);
    }

    // Use this for initialization
    private void Start()
    {
        // Find returns null when no saved entry has this ID, and the item then keeps its default
        // look.
        ItemData = Singleton<SkinSystemModel>.Instance.SkinData.Skin_Theme.Find(p => p.ID == (int)_fillType);
        if (ItemData != null)
        {
            if (ItemData.State == (int)SkinItemState.Active || ItemData.State == (int)SkinItemState.TimeLimit)
            {
                ChangeUIComponent();

                base.ToggleOnClickEvent(Singleton<SkinSystemModel>.Instance.SkinData.BlockFill == _fillType);  //设置选中

                if (ItemData.State == (int)SkinItemState.TimeLimit) //设置倒计时
                {
                    ShowCountdown();
                }
            }
        }
    }

    protected override bool GemIsEnough()
    {
        var ret = Singleton<DiamondSystemModel>.Instance.DiamondIsEnough(price);
        PlatformUtils.ReportEvent("skin_shop", ret == true ? "buy" : "no_money", "fill_" + _fillType + "_" + price);
        return ret;
    }

    protected override void ToggleOnClickEvent(bool ison)
    {
        base.ToggleOnClickEvent(ison);
        if (ison)
        {
            Singleton<SkinSystemModel>.Instance.SkinData.BlockFill = _fillType;
            PlatformUtils.ReportEvent("skin_shop", "select", "fill_" + _fillType);
        }
    }

    protected override void AddLocalData()
    {
        base.AddLocalData();
        // The Find result is used directly, so a saved entry for this ID must exist.
        Singleton<SkinSystemModel>.Instance.SkinData.Skin_Theme.Find(p => p.ID == (int)_fillType).State = (int)SkinItemState.Active; //已完成
    }

    protected override void TimeLimitEndLogic()
    {
        base.TimeLimitEndLogic();
        //纹理还原普通的蜡笔
        Singleton<SkinSystemModel>.Instance.GetSkinItem(Skin_Type.Themes, (int)_fillType).State = (int)SkinItemState.Lock;
        Singleton<SkinSystemModel>.Instance.SkinData.BlockFill = BlockFillType.Common;
    }
}
