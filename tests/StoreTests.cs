/*
 * Tests the gem store, the analytics log calls and the scratch card. Store purchases go through
 * Purchaser against the engine's store, every log message is collected into log, and reward events
 * are collected into rewards. The constructor clears Purchaser's static store references, its
 * instance and the gem model, so each test starts a new store and a zero gem balance. The scratch
 * tests build a card in code and drive the eraser with pointer strokes, one frame per point, then
 * read the mask texture's alpha, where 1 means covered and 0 means cleared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests : EngineTest
{
    private readonly List<string> log = new List<string>();
    private readonly List<int> rewards = new List<int>();

    public StoreTests()
    {
        // Without clearing these, a store set up in an earlier test would be reused and
        // initialisation would not run again.
        SetStatic(typeof(Purchaser), "m_StoreController", null);
        SetStatic(typeof(Purchaser), "m_StoreExtensionProvider", null);
        Purchaser.instance = null;
        SetStatic(typeof(Singleton<DiamondSystemModel>), "instance", null);
        Application.logMessageReceived += OnLog;
        Reg.EventDispatcher.AddEventListener<AppEvent<int>>(AppEventType.EVENT_GET_REWARD, OnReward);
    }

    public override void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Reg.EventDispatcher.RemoveEventListener<AppEvent<int>>(AppEventType.EVENT_GET_REWARD, OnReward);
        base.Dispose();
    }

    private void OnLog(string message, string stackTrace, LogType type)
    {
        log.Add(message);
    }

    private void OnReward(AppEvent<int> e)
    {
        rewards.Add(e.Data);
    }

    private static double Gems
    {
        get { return Singleton<DiamondSystemModel>.Instance.DiamondSystemdata().DiamondNum; }
    }

    private static Purchaser StartStore()
    {
        var purchaser = new GameObject("Purchaser").AddComponent<Purchaser>();
        // One frame lets Purchaser start and initialise the store, which logs "OnInitialized:
        // PASS".
        Engine.RunFrames(1);
        return purchaser;
    }

    [Theory]
    [InlineData(0, 1800)]
    [InlineData(1, 10000)]
    [InlineData(2, 22000)]
    [InlineData(3, 48000)]
    public void APaidPurchaseGrantsItsGems(int index, double gems)
    {
        Purchaser purchaser = StartStore();
        UnityPurchasing.ApproveNextPurchaseForTest();
        purchaser.ClickBuyGold(index);

        Assert.Contains("OnInitialized: PASS", log);
        Assert.Equal(gems, Gems);
    }

    [Fact]
    public void APurchaseAnswersUnpaidAndGrantsNothing()
    {
        Purchaser purchaser = StartStore();
        // No purchase was approved, so the store declines the payment and the failure is logged
        // with the product id.
        purchaser.ClickBuyGold(3);

        Assert.Equal(0d, Gems);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'buygold.19.99', PurchaseFailureReason: PaymentDeclined", log);
    }

    [Fact]
    public void AnUnknownPaidProductGrantsNothing()
    {
        Purchaser purchaser = StartStore();
        var result = purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("buygold.99", ProductType.Consumable))));

        // An unrecognised id is still reported as Complete, but no gems are added and the failure
        // is logged.
        Assert.Equal(PurchaseProcessingResult.Complete, result);
        Assert.Equal(0d, Gems);
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'buygold.99'", log);
    }

    [Fact]
    public void AnalyticsEventsReachTheLog()
    {
        FirebaseAnalyticsUtil.SendEvent("level_win", "{\"level\":3}");
        PlatformUtils.ReportEvent("Shop", "Buy", "Hat_Banana");

        // The whole log must equal these two lines, so neither call may log anything else.
        Assert.Equal(new[] { "ReportEventByFireBase: level_win, {\"level\":3}", "ReportEvent: Shop, Buy, Hat_Banana" }, log);
    }

    // A 256x256 card on an overlay canvas at the centre of the 1080x1920 screen, as the scratch dialog holds it.
    private static Texture2D BuildCard()
    {
        var root = new GameObject("ScratchDialog");
        root.SetActive(false);
        var canvas = root.AddComponent<Canvas>();
        // The root sits at the screen centre (540, 960), so the 256-pixel card spans 412 to 668
        // across and 832 to 1088 up.
        root.transform.position = new Vector3(540f, 960f, 0f);
        var card = new GameObject("Card");
        card.transform.SetParent(root.transform, false);
        var image = card.AddComponent<Image>();
        image.sprite = Sprite.FromTexture(new Texture2D(256, 256, TextureFormat.RGBA32, false), "card");
        image.rectTransform.sizeDelta = new Vector2(256f, 256f);
        var eraser = card.AddComponent<EraserTexure>();
        eraser.image = image;
        eraser.canvas = canvas;
        eraser.costCoin = 50;
        root.SetActive(true);
        Engine.RunFrames(1);
        // This texture is the mask the eraser writes into, and the tests read its alpha.
        return (Texture2D)image.material.GetTexture("_RendTex");
    }

    // Screen point over the card's mask pixel (x, y).
    private static Vector3 Over(float x, float y)
    {
        // The offsets are the card's lower-left corner: 540 - 128 = 412 and 960 - 128 = 832.
        return new Vector3(x + 412f, y + 832f, 0f);
    }

    // Points across the card at mask row y, 8 pixels apart.
    private static Vector3[] Row(float y)
    {
        // 28 points from x = 20 to 20 + 8·27 = 236 span most of the card's width.
        return Enumerable.Range(0, 28).Select(i => Over(20f + 8f * i, y)).ToArray();
    }

    private static void Stroke(EraserTexure eraser, params Vector3[] points)
    {
        // The eraser reads the mouse position every frame, so it is set before the pointer goes
        // down and again before each frame.
        Input.mousePosition = points[0];
        eraser.OnPointerDown(new PointerEventData(null) { position = points[0] });
        foreach (Vector3 point in points)
        {
            Input.mousePosition = point;
            Engine.RunFrames(1);
        }
        eraser.OnPointerUp(new PointerEventData(null) { position = points[points.Length - 1] });
    }

    [Fact]
    public void ScratchingClearsOnlyARoundSpotUnderThePointer()
    {
        Texture2D mask = BuildCard();
        var eraser = Object.FindObjectOfType<EraserTexure>();
        Stroke(eraser, Over(60f, 60f));
        Stroke(eraser, Over(250f, 128f));

        // From a press at (60, 60), a point 49 pixels to the right is cleared, but the diagonal
        // point (96, 96), about 51 pixels away, is not, so the cleared spot is round rather than
        // square.
        Assert.Equal(0f, mask.GetPixel(60, 60).a);
        Assert.Equal(0f, mask.GetPixel(109, 60).a);
        Assert.Equal(1f, mask.GetPixel(96, 96).a);
        Assert.Equal(1f, mask.GetPixel(128, 128).a);
        // A spot near the right edge clears up to the last column and leaves the far side covered.
        // Neither stroke clears enough to pay a reward.
        Assert.Equal(0f, mask.GetPixel(255, 128).a);
        Assert.Equal(1f, mask.GetPixel(0, 128).a);
        Assert.Empty(rewards);
    }

    [Fact]
    public void ClearingMostOfTheCentreClearsTheCardAndPaysOnce()
    {
        Texture2D mask = BuildCard();
        var eraser = Object.FindObjectOfType<EraserTexure>();
        // About half the centre cleared: no pay, and the rest stays covered.
        Stroke(eraser, Row(128f));
        Stroke(eraser, Over(128f, 128f), Over(130f, 130f));
        Assert.Empty(rewards);
        Assert.Equal(1f, mask.GetPixel(0, 0).a);

        // Three rows across the centre clear enough to pass the threshold. The whole card is then
        // cleared, corners included, and costCoin, 50, is paid.
        Stroke(eraser, Row(70f).Concat(Row(128f)).Concat(Row(186f)).ToArray());
        Assert.Equal(new[] { 50 }, rewards);
        Assert.Equal(0f, mask.GetPixel(0, 0).a);
        Assert.Equal(0f, mask.GetPixel(255, 255).a);

        // Scratching an already cleared card pays nothing more.
        Stroke(eraser, Over(128f, 128f), Over(130f, 130f));
        Assert.Equal(new[] { 50 }, rewards);
    }
}
