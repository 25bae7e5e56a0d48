/*
 * Checks the skin system end to end: the model's equipped skins and random offers, loading saved
 * data, timed trial skins, the shop screen, buying with gems, the dressed cat and the reward
 * dialog. The constructor clears the three singletons so each test starts with a fresh model,
 * controller and gem balance, and any error or exception the engine logs fails the test at
 * disposal. The UI under test is built in code by BuildShop, BuildCat and ShowReward. Each of
 * these wires the serialized fields while the root is inactive, then activates it and runs a frame
 * so the component's start-up code sees a complete hierarchy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SkinTests : EngineTest
{
    public SkinTests()
    {
        // Clearing each singleton's static instance makes the next Instance access build a new
        // object, so skins, saved state and gems from one test never reach another.
        foreach (Type t in new[] { typeof(Singleton<SkinSystemModel>), typeof(Singleton<SkinSystemCtrl>), typeof(Singleton<DiamondSystemModel>) })
        {
            SetStatic(t, "instance", null);
        }
        // The back-navigation test sets this itself, and every other test must start with no
        // previous scene recorded.
        GlobalVariables.PreviousSceneName = string.Empty;
        Application.logMessageReceived += OnLog;
    }

    // An exception the engine caught and logged fails the test.
    readonly List<string> errors = new List<string>();

    void OnLog(string text, string stack, LogType type)
    {
        if (type == LogType.Exception || type == LogType.Error)
        {
            errors.Add(text);
        }
    }

    /// <summary>
    /// The handler is removed before the base teardown, so only errors logged up to this point are
    /// counted, and the assertion runs after the engine has been cleaned up.
    /// </summary>
    public override void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        base.Dispose();
        Assert.Empty(errors);
    }

    static SkinSystemModel Model => Singleton<SkinSystemModel>.Instance;

    static SkinSystemCtrl Ctrl => Singleton<SkinSystemCtrl>.Instance;

    static double Gems => Singleton<DiamondSystemModel>.Instance.DiamondSystemdata().DiamondNum;

    /// <summary>
    /// The RectTransform is added before the other components so UI types attach to a rect, and
    /// parenting with worldPositionStays false keeps the local layout values as set.
    /// </summary>
    static GameObject Go(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent, false);
        foreach (Type t in types)
        {
            go.AddComponent(t);
        }
        return go;
    }

    /// <summary>
    /// A wrong path makes Find return null and the GetComponent call then throws, so a missing
    /// child fails the test at once.
    /// </summary>
    static T Part<T>(Transform item, string path) where T : Component => item.Find(path).GetComponent<T>();

    /// <summary>
    /// Buy and Use look at the same "Button" child but ask for different components. Unity returns
    /// null for an absent component, so checking which one is non-null shows whether the item is in
    /// its buy or its use state.
    /// </summary>
    static Button Buy(Transform item) => Part<Button>(item, "Button");

    static Toggle Use(Transform item) => Part<Toggle>(item, "Button");

    // The shop scene as its scene file holds it: the game's start, then the canvas with SkinShop, the
    // back button, four tabs and the scroll content of four sections (a Tip and a grid each).
    internal static SkinShop BuildShop()
    {
        // GameStart is created before the shop root, which is the order the scene holds them in.
        new GameObject("GameStart").AddComponent<GameStart>();
        var root = Go("SkinShop", null, typeof(Canvas), typeof(Image));
        // Inactive until every field is set, so SkinShop's start-up code never runs against a
        // half-built hierarchy.
        root.SetActive(false);
        var shop = root.AddComponent<SkinShop>();
        var content = Go("Content", root.transform);
        string[] grids = { "Cat_Hats", "Cat_Clothers", "Shape_Themes", "Traces" };
        var tabs = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            var section = Go("Section" + i, content.transform);
            // The sections are stacked 1500 units apart, so section i begins at y = -1500·i and
            // scrolling to it moves the content to +1500·i, for example 3000 for section 2.
            section.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -1500 * i);
            Go("Tip", section.transform);
            Set(shop, grids[i], Go("Grid", section.transform, typeof(GridLayoutGroup)).transform);
            var tab = Go("Tab" + i, root.transform, typeof(Image), typeof(Button));
            tabs[i] = tab.GetComponent<Button>();
            tabs[i].image = tab.GetComponent<Image>();
            Go("Text", tab.transform, typeof(Text));
        }
        Set(shop, "Content_Rect", content.GetComponent<RectTransform>());
        Set(shop, "_buttons", tabs);
        Set(shop, "Back_Button", Go("Back", root.transform, typeof(Button)).GetComponent<Button>());
        Set(shop, "higeLight_Sprite", Resources.Load<Sprite>("Sprites/SkinItem/Shop_UI/use_btn"));
        root.SetActive(true);
        // One frame lets the shop's start-up code fill the four grids before the shop is returned.
        Engine.RunFrames(1);
        return shop;
    }

    static Transform Grid(SkinShop shop, int section) => shop.transform.Find("Content/Section" + section + "/Grid");

    [Fact]
    public void EquippingSetsTheSkinAndTheFillAndTrailMaterialsFollow()
    {
        Model.SetCurrenSkin(Skin_Type.Themes, "Theme_Doodle");
        Model.SetCurrenSkin(Skin_Type.Traces, "Trace_Rainbow");
        Model.SetCurrenSkin(Skin_Type.Hats, "Hat_bird");

        Assert.Equal("Theme_Doodle", Model.FillMaterial.name);
        Assert.NotNull(Model.FillTexture);
        Assert.Equal("Trace_Rainbow", Model.TracesMaterial.name);
        Assert.Equal(CatHatsType.Hat_bird, Model.SkinData.CatHats);
    }

    [Theory]
    [InlineData(Skin_Type.Hats)]
    [InlineData(Skin_Type.Clothers)]
    [InlineData(Skin_Type.Themes)]
    [InlineData(Skin_Type.Traces)]
    public void RandomOffersSkipOwnedItemsAndTheLastOffer(Skin_Type type)
    {
        // UpdateData fills the model's item lists from the catalogue, and the per-type lists below
        // depend on that.
        Ctrl.UpdateData();
        var data = Model.SkinData;
        // The three arrays are indexed by (int)type, so their order has to follow the enum order
        // Hats, Clothers, Themes, Traces.
        var list = new[] { data.Skin_Hats, data.Skin_Clothers, data.Skin_Theme, data.Skin_Traces }[(int)type];
        var config = new[] { Model.Config.cat_hats, Model.Config.cat_clothers, Model.Config.cat_themes, Model.Config.cat_traceses }[(int)type];
        Func<Random_Skin_Data> offer = new Func<Random_Skin_Data>[] { Model.Hats_Random_Item, Model.Clothers_Random_Item, Model.Themes_Random_Item, Model.Traceses_Random_Item }[(int)type];
        int last = -1;
        // Item 0 is the owned default and is never offered. Two offers in a row may only repeat
        // when the list has two items, because ID 1 is then the only candidate, as with the two
        // traces.
        for (int i = 0; i < 30; i++)
        {
            var o = offer();
            Assert.NotEqual(0, o.ID);
            Assert.True(list.Count == 2 || o.ID != last);
            Assert.Equal((config[o.ID].asset_name, config[o.ID].price), (o.Asset_Name, o.price));
            last = o.ID;
        }
        // With every item owned except item 1, which is locked, item 1 is offered on every draw.
        // Once item 1 is a running trial, nothing is left and the offer is null.
        list.ForEach(p => p.State = (int)SkinItemState.Active);
        list[1].State = (int)SkinItemState.Lock;
        Assert.Equal(1, offer().ID);
        Assert.Equal(1, offer().ID);
        list[1].State = (int)SkinItemState.TimeLimit;
        Assert.Null(offer());
    }

    [Fact]
    public void UpdateDataAppendsNewCatalogueItemsToTheSavedOnes()
    {
        // The saved data has two owned hats, and its clothes are stored as the ID list {0, 7}.
        // UpdateData has to keep these and append the catalogue's remaining items as unowned.
        var saved = new SkinSystemData { CatHats = CatHatsType.Hat_Banana, Cat_Clothers = new List<int> { 0, 7 } };
        saved.Skin_Hats.Add(new Skin_Item_Data { ID = 0, State = 1 });
        saved.Skin_Hats.Add(new Skin_Item_Data { ID = 1, State = 1 });
        PlayerPrefs.SetString(CatIdleSerializeField.SkinDataKey, JsonMapper.ToJson(saved));

        Ctrl.UpdateData();

        var data = Model.SkinData;
        Assert.Equal(CatHatsType.Hat_Banana, data.CatHats);
        // 2 saved hats plus 15 appended unowned ones makes the catalogue's 17 hats, kept in order.
        Assert.Equal(new[] { 1, 1 }.Concat(Enumerable.Repeat(0, 15)), data.Skin_Hats.Select(p => p.State));
        Assert.Equal(new[] { 0, 7 }, data.Skin_Clothers.Where(p => p.State == 1).Select(p => p.ID));
        // Themes and traces were not saved, so they come fresh from the catalogue with only item 0
        // owned.
        Assert.Equal(new[] { 1, 0, 0 }, data.Skin_Theme.Select(p => p.State));
        Assert.Equal(new[] { 1, 0 }, data.Skin_Traces.Select(p => p.State));
    }

    [Theory]
    [InlineData(-1440, true)]
    [InlineData(-1439, false)]
    public void AnEquippedTrialGoesBackToCommonADayAfterItWasGranted(int minutes, bool expired)
    {
        Ctrl.UpdateData();
        Ctrl.Save_LimitedTime_Skin(Skin_Type.Clothers, 3);
        Model.SetCurrenSkin(Skin_Type.Clothers, "Cloth_Pirate");
        // Backdating the grant time after equipping means the shop's own expiry check, run when
        // the shop opens, decides the outcome.
        Model.GetSkinItem(Skin_Type.Clothers, 3).Get_Time = DateTime.Now.AddMinutes(minutes).ToString();

        var clothes = Grid(BuildShop(), 1);

        Assert.Equal(expired ? CatClothersType.Common : CatClothersType.Cloth_Pirate, Model.SkinData.CatClothers);
        // An expired trial puts item 3 back into its buy state and the common item 0 back on.
        Assert.Equal(expired, Buy(clothes.GetChild(3)) != null);
        Assert.Equal(expired, Use(clothes.GetChild(0)).isOn);
        Assert.Matches(expired ? "^$" : "^0h [01]m$", Part<Text>(clothes.GetChild(3), "countdown_text").text);
        Assert.False(GlobalVariables.showShopRedPoint);
    }

    [Fact]
    public void TheShopListsEveryItemWithItsPriceAndCommonOwnedAndEquipped()
    {
        var shop = BuildShop();

        var config = Model.Config;
        var lists = new[] { config.cat_hats, config.cat_clothers, config.cat_themes, config.cat_traceses };
        // Grid children must follow the catalogue order exactly, and each must show the asset's
        // sprite and its price as text.
        for (int s = 0; s < 4; s++)
        {
            var grid = Grid(shop, s);
            var items = Enumerable.Range(0, grid.childCount).Select(grid.GetChild).ToList();
            Assert.Equal(lists[s].Select(c => (c.asset_name, c.price.ToString())),
                items.Select(t => (Part<Image>(t, "Image").sprite.name, Part<Text>(t, "GoldPanel/gold_text").text)));
            Assert.True(Use(items[0]).isOn);
            Assert.Equal("Using", Part<Text>(items[0], "Button/Text").text);
            // Every item except the default common one starts unowned, so each of them shows a buy
            // button.
            Assert.All(items.Skip(1), t => Assert.NotNull(Buy(t)));
        }
    }

    [Theory]
    [InlineData(300d, true)]
    [InlineData(299d, false)]
    public void BuyingTakesThePriceOrElseOpensTheGemDialog(double gems, bool enough)
    {
        var banana = Grid(BuildShop(), 0).GetChild(1);
        Singleton<DiamondSystemCtrl>.Instance.UpdateDiamond(gems);

        Buy(banana).onClick.Invoke();

        Assert.Equal(enough ? 0d : gems, Gems);
        Assert.Equal(enough ? 1 : 0, Model.GetSkinItem(Skin_Type.Hats, 1).State);
        // After a successful purchase the item's button becomes a use toggle.
        Assert.Equal(enough, Use(banana) != null);
        Assert.Equal(!enough, MonoSingleton<DialogUtil>.Instance.IsDialogShowing("GemDialog"));
    }

    [Fact]
    public void EquippingABoughtHatTurnsTheOtherHatsOff()
    {
        var shop = BuildShop();
        var hats = Grid(shop, 0);
        // 1800 gems are enough to buy hat 3, the pirate hat.
        Singleton<DiamondSystemCtrl>.Instance.UpdateDiamond(1800d);
        Buy(hats.GetChild(3)).onClick.Invoke();

        var pirate = Use(hats.GetChild(3));
        // Turning the equipped toggle off by hand has no effect, because one hat always stays
        // equipped. Equipping it switches off the other hats but leaves the clothes grid alone.
        pirate.isOn = true;
        pirate.isOn = false;

        Assert.True(pirate.isOn);
        Assert.Equal(CatHatsType.Hat_Pirate, Model.SkinData.CatHats);
        Assert.False(Use(hats.GetChild(0)).isOn);
        Assert.Equal("Using", Part<Text>(hats.GetChild(3), "Button/Text").text);
        Assert.True(Use(Grid(shop, 1).GetChild(0)).isOn);
    }

    [Fact]
    public void ATabScrollsToItsSectionAndIsHighlighted()
    {
        var shop = BuildShop();
        var tabs = Enumerable.Range(0, 4).Select(i => shop.transform.Find("Tab" + i).GetComponent<Button>()).ToArray();

        tabs[2].onClick.Invoke();
        // Thirty frames give the scroll animation time to reach its target: 1500·2 = 3000 for tab
        // 2.
        Engine.RunFrames(30);

        var content = shop.transform.Find("Content").GetComponent<RectTransform>();
        Assert.Equal(3000f, content.anchoredPosition.y, 2);
        // Tab 2, the selected one, gets the largest text and the highlight sprite, and the other
        // tabs get the sizes listed here.
        Assert.Equal(new[] { 54, 14, 70, 14 }, tabs.Select(b => b.GetComponentInChildren<Text>().fontSize));
        Assert.Equal("use_btn", tabs[2].image.sprite.name);

        // A drag back to the second section highlights its tab; a tab click then still scrolls.
        Input.mousePosition = new Vector3(540, 960);
        // Setting the content to 1500 puts section 1 in view. The next frame must move the
        // highlight to tab 1 without stopping tab 3 from scrolling to 4500 afterwards.
        content.anchoredPosition = new Vector2(0, 1500);
        Engine.RunFrames(1);
        Assert.Equal("use_btn", tabs[1].image.sprite.name);
        tabs[3].onClick.Invoke();
        Engine.RunFrames(30);
        Assert.Equal(4500f, content.anchoredPosition.y, 2);
    }

    [Theory]
    [InlineData("GameScene", "GameScene", true)]
    [InlineData("CatHomeScene", "MainMenuScene", false)]
    public void BackOrEscapeLeavesTheShopForTheGameSceneOrTheMainMenu(string previous, string expected, bool escape)
    {
        var shop = BuildShop();
        GlobalVariables.PreviousSceneName = previous;

        if (escape)
        {
            Input.PressKey(KeyCode.Escape);
        }
        else
        {
            Part<Button>(shop.transform, "Back").onClick.Invoke();
        }
        Engine.RunFrames(1);

        Assert.Equal(expected, SceneManager.GetActiveScene().name);
        Assert.Null(Object.FindObjectOfType<SkinShop>());
    }

    static DressUpCtrl BuildCat(string name)
    {
        var cat = new GameObject(name);
        // Kept inactive while the nine sprite slots are wired, so DressUpCtrl starts up with all
        // of them set.
        cat.SetActive(false);
        var ctrl = cat.AddComponent<DressUpCtrl>();
        foreach (string slot in new[] { "_BackType", "_ClothType", "_EyeType", "_HatType", "_MouthType", "_NeckType", "_NoseType", "_ShameShadeOutSide", "_ShameShadeInSide" })
        {
            Set(ctrl, slot, Go(slot, cat.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
        }
        cat.SetActive(true);
        Engine.RunFrames(1);
        return ctrl;
    }

    static SpriteRenderer Slot(DressUpCtrl cat, string slot) => Part<SpriteRenderer>(cat.transform, slot);

    [Theory]
    [InlineData("Cat", false)]
    [InlineData("ShowPanelCat", true)]
    public void TheCatWearsTheEquippedHatAndClothAndOnlyTheShowcaseCatGetsWings(string name, bool showcase)
    {
        Model.SetCurrenSkin(Skin_Type.Hats, "Hat_Clown");
        Model.SetCurrenSkin(Skin_Type.Clothers, "Cloth_Angel");

        var cat = BuildCat(name);

        Assert.Equal(new[] { "Hat_Clown_Hat", "Hat_Clown_Nose" }, new[] { "_HatType", "_NoseType" }.Select(n => Slot(cat, n).sprite.name));
        var back = Slot(cat, "_BackType");
        Assert.Equal(showcase ? null : "Cloth_Angel", back.sprite?.name);
        // GetComponentsInChildren includes the back renderer itself first, so Skip(1) leaves only
        // the wing children.
        var wings = back.GetComponentsInChildren<SpriteRenderer>().Skip(1);
        // The wings sit mirrored at x = ±2.38, and the first one is flipped.
        Assert.Equal(showcase ? new[] { -2.38f, 2.38f } : new float[0], wings.Select(w => w.transform.localPosition.x));
        Assert.All(wings, w => Assert.Equal("Cloth_Angel", w.sprite.name));
        Assert.Equal(showcase, wings.FirstOrDefault()?.flipX ?? false);
    }

    // The reward dialog as its prefab holds it, shown in a game scene that has the cat window.
    static (RewardItemDialog, GameObject) ShowReward(Skin_Type type, string asset)
    {
        // The dialog must hide this cat window while it shows, and make it active again when it
        // closes.
        var cat = new GameObject("CatWin");
        cat.AddComponent<_ActiveCatWin>();
        var root = Go("RewardItemDialog", null, typeof(Canvas));
        root.SetActive(false);
        var dialog = root.AddComponent<RewardItemDialog>();
        Set(dialog, "item", Go("item", root.transform, typeof(Image)).GetComponent<Image>());
        var reward = Go("reward_btn", root.transform, typeof(Button));
        // The reward button is placed at y = -3, and the guide test expects the hand at a fixed
        // offset from it, at (1, -3.5).
        reward.transform.position = new Vector3(0, -3, 0);
        Set(dialog, "reward_btn", reward.GetComponent<Button>());
        Set(dialog, "_backBtn", Go("back_btn", root.transform, typeof(Button)).GetComponent<Button>());
        Engine.RunFrames(1);
        dialog.Show(new RewardItemContext { type = type, asset_name = asset });
        Engine.RunFrames(1);
        return (dialog, cat);
    }

    [Theory]
    [InlineData("reward_btn", true)]
    [InlineData("back_btn", false)]
    [InlineData(null, false)]
    public void TappingTheRewardEquipsItAndEveryWayOutHidesTheDialog(string button, bool equipped)
    {
        // Marking the guide as already seen keeps the tutorial hand from appearing in this test.
        Model.SkinData.IsHasGuide = true;
        // The art made 500 wide and 300 high (its PNG header's size): the longer side fits 250.
        string png = Path.Combine(CopyResources(), "Resources", "Sprites", "SkinItem", "Clothers", "Cloth_Bat.png");
        byte[] data = File.ReadAllBytes(png);
        (data[18], data[19], data[22], data[23]) = (0x01, 0xF4, 0x01, 0x2C);
        File.WriteAllBytes(png, data);
        var (dialog, cat) = ShowReward(Skin_Type.Clothers, "Cloth_Bat");
        var item = dialog.transform.Find("item");

        Assert.Equal("Cloth_Bat", item.GetComponent<Image>().sprite.name);
        Assert.Equal(0.5f, item.localScale.x);
        Assert.False(cat.activeSelf);

        if (button == null)
        {
            Input.PressKey(KeyCode.Escape);
        }
        else
        {
            Part<Button>(dialog.transform, button).onClick.Invoke();
        }
        Engine.RunFrames(1);

        // Only the reward button equips the item. The back button and Escape leave the clothes as
        // Common.
        Assert.Equal(equipped ? CatClothersType.Cloth_Bat : CatClothersType.Common, Model.SkinData.CatClothers);
        Assert.False(dialog);
        Assert.True(cat.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheFirstRewardShowsAGuideHandAfterASecondAndOnlyTheRewardButtonWorks(bool escape)
    {
        var (dialog, _) = ShowReward(Skin_Type.Hats, "Hat_Cook");
        var reward = Part<Button>(dialog.transform, "reward_btn");
        var back = Part<Button>(dialog.transform, "back_btn");
        // No hand appears after 57 frames, and one has appeared by frame 62, so the delay falls
        // between the two.
        Engine.RunFrames(57);
        Assert.Null(Object.FindObjectOfType<TutorialPanel>());

        Engine.RunFrames(5);
        var tutor = Object.FindObjectOfType<TutorialPanel>();

        Assert.NotNull(tutor);
        // Showing the hand records the guide as seen, so it is not shown again.
        Assert.True(Model.SkinData.IsHasGuide);
        Assert.Equal(new Vector3(1f, -3.5f, 0), tutor.transform.Find("hand").position);
        Assert.True(reward.enabled);
        // While the hand is up, the back button is disabled and only the reward button responds.
        Assert.False(back.enabled);

        // Escape closes the dialog without equipping; the hand goes with it either way.
        if (escape)
        {
            Input.PressKey(KeyCode.Escape);
        }
        else
        {
            reward.onClick.Invoke();
        }
        Engine.RunFrames(1);

        Assert.False(tutor);
        Assert.False(dialog);
        Assert.Equal(escape ? CatHatsType.Common : CatHatsType.Hat_Cook, Model.SkinData.CatHats);
    }

    [Fact]
    public void AnUnequippedTrialExpiredInTheShopCanBeBoughtAgainAndStaysBought()
    {
        Ctrl.UpdateData();
        // Hat 2 is granted as a trial and backdated two days, so it has already expired when the
        // shop opens and can be bought.
        Ctrl.Save_LimitedTime_Skin(Skin_Type.Hats, 2);
        Model.GetSkinItem(Skin_Type.Hats, 2).Get_Time = DateTime.Now.AddDays(-2).ToString();
        var hats = Grid(BuildShop(), 0);
        Singleton<DiamondSystemCtrl>.Instance.UpdateDiamond(1000d);
        Buy(hats.GetChild(2)).onClick.Invoke();
        Use(hats.GetChild(2)).isOn = true;
        Assert.Equal(CatHatsType.Hat_Clown, Model.SkinData.CatHats);
        // A minute of game time and one frame let any trial-expiry check run again. The bought hat
        // must keep state 1 and stay equipped.
        Time.Advance(60f);
        Engine.RunFrames(1);
        Assert.Equal(1, Model.GetSkinItem(Skin_Type.Hats, 2).State);
        Assert.Equal(CatHatsType.Hat_Clown, Model.SkinData.CatHats);
    }
}
