/*
 * One shop entry for a cat hat, filling in the hat-specific parts of SkinItemBase. Init parses the
 * hat name and sets the price and icon. Init has to run before Unity calls Start, because Start
 * reads _hatsType, which otherwise stays Common. Start restores an owned or trial hat's look, its
 * selection and its countdown. The overrides report purchases, record the worn hat, mark a bought
 * hat Active and lock an expired trial.
 */
using UnityEngine;

public class Cat_Hats_Item : SkinItemBase
{
    private CatHatsType _hatsType;

    public override void Init(string type)
    {
        base.Start();
        // The type string must match a CatHatsType name exactly, or Enum.Parse throws.
        _hatsType = (CatHatsType)System.Enum.Parse(typeof(CatHatsType), type);

        // Price and saved entry are both keyed by the enum's integer value, so Hat_Banana uses 1.
        price = Singleton<SkinSystemModel>.Instance.GetHatsPrice((int)_hatsType);
        _priceText.text = price.ToString();

        // Concatenating the enum gives its name, e.g. "Sprites/SkinItem/Hats/Hat_Banana".
        _image.sprite = Resources.Load<Sprite>("Sprites/SkinItem/Hats/" + _hatsType);

        _image.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 250);
    }

    private void Start()
    {
        // With no saved entry of this ID, Find returns null and the item keeps its unbought look.
        ItemData = Singleton<SkinSystemModel>.Instance.SkinData.Skin_Hats.Find(p => p.ID == (int)_hatsType);
        if (ItemData != null)
        {
            if (ItemData.State == (int)SkinItemState.Active || ItemData.State == (int)SkinItemState.TimeLimit)
            {
                ChangeUIComponent();

                // Calls the base handler directly, so restoring the selection neither rewrites
                // CatHats nor reports a select event.
                base.ToggleOnClickEvent(Singleton<SkinSystemModel>.Instance.SkinData.CatHats == _hatsType);

                if (ItemData.State == (int)SkinItemState.TimeLimit)
                {
                    ShowCountdown();
                }
            }
        }
    }

    protected override bool GemIsEnough()
    {
        var ret = Singleton<DiamondSystemModel>.Instance.DiamondIsEnough(price);
        // The label joins the hat name and price, e.g. "hat_Hat_Banana_300" for a price of 300.
        PlatformUtils.ReportEvent("skin_shop", ret ? "buy" : "no_money", "hat_" + _hatsType + "_" + price);
        return ret;
    }

    protected override void ToggleOnClickEvent(bool ison)
    {
        base.ToggleOnClickEvent(ison);
        if (ison)
        {
            // Selecting a hat saves it as the one the cat wears; deselecting changes nothing
            // saved.
            Singleton<SkinSystemModel>.Instance.SkinData.CatHats = _hatsType;
            PlatformUtils.ReportEvent("skin_shop", "select", "hat_" + _hatsType);
        }
    }

    protected override void AddLocalData()
    {
        base.AddLocalData();
        Singleton<SkinSystemModel>.Instance.SkinData.Skin_Hats.Find(p => p.ID == (int)_hatsType).State = (int)SkinItemState.Active;
    }

    protected override void TimeLimitEndLogic()
    {
        base.TimeLimitEndLogic();
        // An expired trial hat is locked again and the cat goes back to the Common hat.
        Singleton<SkinSystemModel>.Instance.GetSkinItem(Skin_Type.Hats, (int)_hatsType).State = (int)SkinItemState.Lock;
        Singleton<SkinSystemModel>.Instance.SkinData.CatHats = CatHatsType.Common;
    }
}
