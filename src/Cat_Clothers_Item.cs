/*
 * One shop entry for a cat cloth, filling in the cloth-specific parts of SkinItemBase. Init parses
 * the cloth name and sets the price and icon. Init has to run before Unity calls Start, because
 * Start reads _clothersType, which otherwise stays Common. Start restores an owned or trial
 * cloth's look, its selection and its countdown. The overrides report purchases, record the worn
 * cloth, mark a bought cloth Active and lock an expired trial.
 */
using UnityEngine;

public class Cat_Clothers_Item : SkinItemBase
{
    private CatClothersType _clothersType;

    public override void Init(string type)
    {
        base.Start();
        // The type string must match a CatClothersType name exactly, or Enum.Parse throws.
        _clothersType = (CatClothersType)System.Enum.Parse(typeof(CatClothersType), type);

        // Price and saved entry are both keyed by the enum's integer value, so Cloth_Clown uses 2.
        price = Singleton<SkinSystemModel>.Instance.GetClothersPrice((int)_clothersType);
        _priceText.text = price.ToString();

        // Concatenating the enum gives its name, e.g. "Sprites/SkinItem/Clothers/Cloth_Clown".
        _image.sprite = Resources.Load<Sprite>("Sprites/SkinItem/Clothers/" + _clothersType);

        _image.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 250);
    }

    private void Start()
    {
        // With no saved entry of this ID, Find returns null and the item keeps its unbought look.
        ItemData = Singleton<SkinSystemModel>.Instance.SkinData.Skin_Clothers.Find(p => p.ID == (int)_clothersType);
        if (ItemData != null)
        {
            if (ItemData.State == (int)SkinItemState.Active || ItemData.State == (int)SkinItemState.TimeLimit)
            {
                ChangeUIComponent();

                // Calls the base handler directly, not the override. Restoring the selection
                // therefore neither rewrites CatClothers nor reports a select event.
                base.ToggleOnClickEvent(Singleton<SkinSystemModel>.Instance.SkinData.CatClothers == _clothersType);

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
        // The label joins the cloth name and price, e.g. "cloth_Cloth_Clown_200" for a price of
        // 200.
        PlatformUtils.ReportEvent("skin_shop", ret ? "buy" : "no_money", "cloth_" + _clothersType + "_" + price);
        return ret;
    }

    protected override void ToggleOnClickEvent(bool ison)
    {
        base.ToggleOnClickEvent(ison);
        if (ison)
        {
            // Selecting a cloth saves it as the one the cat wears; deselecting leaves the saved
            // choice as it was.
            Singleton<SkinSystemModel>.Instance.SkinData.CatClothers = _clothersType;
            PlatformUtils.ReportEvent("skin_shop", "select", "cloth_" + _clothersType);
        }
    }

    protected override void AddLocalData()
    {
        base.AddLocalData();
        Singleton<SkinSystemModel>.Instance.SkinData.Skin_Clothers.Find(p => p.ID == (int)_clothersType).State = (int)SkinItemState.Active;
    }

    protected override void TimeLimitEndLogic()
    {
        base.TimeLimitEndLogic();
        // An expired trial cloth is locked again and the cat goes back to the Common cloth.
        Singleton<SkinSystemModel>.Instance.GetSkinItem(Skin_Type.Clothers, (int)_clothersType).State = (int)SkinItemState.Lock;
        Singleton<SkinSystemModel>.Instance.SkinData.CatClothers = CatClothersType.Common;
    }
}
