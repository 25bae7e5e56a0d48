/*
 * Drives one skin shop entry: a purchase button that, once bought, becomes a toggle for selecting
 * the skin. Start must run first, because it caches the child components and sprites that the
 * other methods use. A click spends the price if the subclass's GemIsEnough returns true;
 * otherwise it opens the gem dialog. For timed items, ShowCountdown starts a coroutine that
 * refreshes the remaining time every minute. When time runs out, the coroutine swaps the toggle
 * back into a button that can be bought again.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 此脚本挂载在SkinItem预制件上
/// </summary>
public abstract class SkinItemBase : MonoBase
{
    protected Skin_Item_Data ItemData;  //数据

    protected Text _priceText;

    protected Button _button;

    protected Image _image;

    protected double price;

    protected Text _countdownText;

    private Text _stateText;

    private Image IO_image;

    private Toggle _toggle;

    private GameObject _goldPanel;

    private string[] stateInfos = { "Using", "Use" };

    private DateTime targetTime;

    private Coroutine countdown;

    Sprite buy_btn_sprite;

    Sprite use_btn_sprite;

    protected virtual void Start()
    {
        // GetComponentInChildren also checks this object itself, so the first Text found in
        // hierarchy order becomes the state label.
        _stateText = GetComponentInChildren<Text>();
        _button = transform.GetComponentInChildren<Button>();
        _image = transform.Find("Image").GetComponent<Image>();
        _goldPanel = transform.Find("GoldPanel").gameObject;
        _priceText = _goldPanel.transform.Find("gold_text").GetComponent<Text>();
        _countdownText = transform.Find("countdown_text").GetComponent<Text>();
        IO_image = _button.image;
        _button.onClick.AddListener(ButtonOnClickEvent);
        buy_btn_sprite = Resources.Load<Sprite>("Sprites/SkinItem/Shop_UI/buy_btn");
        use_btn_sprite = Resources.Load<Sprite>("Sprites/SkinItem/Shop_UI/use_btn");
    }

    private void ButtonOnClickEvent()
    {
        //足够的钻石购买物品
        if (GemIsEnough())
        {
            AddLocalData();
            return;
        }

        MonoSingleton<DialogUtil>.Instance.ShowDialog("GemDialog", false, false);
    }

    protected virtual void AddLocalData()
    {
        // The price is negated before it is passed, so a price of 30 is sent as -30.
        Singleton<DiamondSystemCtrl>.Instance.UpdateDiamond(-price);
        ChangeUIComponent();
    }

    /// <summary>
    /// 购买完成之后需要改变物品样式(将Button替换成Toggle)
    /// </summary>
    protected void ChangeUIComponent()
    {
        // A missing button means the item was already converted, so a second call adds no second
        // Toggle.
        if (!_button)
        {
            return;
        }
        //组件替换
        var go = _button.gameObject;
        // The Button is removed right away rather than at frame end, so the Toggle added next is
        // the only clickable component left here.
        DestroyImmediate(_button);
        _toggle = go.AddComponent<Toggle>();
        // Joining the parent's ToggleGroup lets at most one bought item in that group be switched
        // on.
        _toggle.group = transform.parent.GetComponent<ToggleGroup>();
        _toggle.onValueChanged.AddListener(ToggleOnClickEvent);

        // stateInfos[1] is "Use", the label for an item that is owned but not selected.
        _stateText.text = stateInfos[1];
        _goldPanel.gameObject.SetActive(false);
        
        if (IO_image)
        {
            IO_image.sprite = use_btn_sprite;
        }
    }

    protected virtual void ToggleOnClickEvent(bool ison)
    {
        SetTextStyle(ison);
        _toggle.isOn = ison;
        // The button background hides while the item is selected and shows again when it is
        // deselected.
        if (IO_image) IO_image.enabled = !ison;
    }

    /// <summary>
    /// 有时效性的物品 倒计时显示
    /// </summary>
    protected virtual void ShowCountdown()
    {
        if (ItemData != null && !string.IsNullOrEmpty(ItemData.Get_Time))
        {
            // Get_Time must parse as a date, or DateTime.Parse throws; the item expires one day
            // after that time.
            targetTime = DateTime.Parse(ItemData.Get_Time);
            targetTime = targetTime.AddDays(1);
            // The handle is kept so the coroutine can stop itself once time is up.
            countdown = StartCoroutine(Countdown());
        }
    }

    protected virtual void TimeLimitEndLogic()
    {
        //组件替换
        if (!_toggle)
        {
            return;
        }
        var go = _toggle.gameObject;
        DestroyImmediate(_toggle);
        _button = go.AddComponent<Button>();
        _button.onClick.AddListener(ButtonOnClickEvent);
        //恢复UI组件样式
        IO_image.enabled = true;
        IO_image.sprite = buy_btn_sprite;
        _goldPanel.gameObject.SetActive(true);
        _stateText.text = string.Empty;
        _countdownText.text = string.Empty;
    }

    IEnumerator Countdown()
    {
        var _waitForSeconds = new WaitForSeconds(60);
        while (true)
        {
            if (DateTime.Compare(targetTime, DateTime.Now) > 0)
            {

                var _timeSpan = targetTime - DateTime.Now;
                // Hours drops whole days, so a span of 1 day 2h 5m prints as "2h 5m".
                _countdownText.text = string.Format("{0}h {1}m", _timeSpan.Hours, _timeSpan.Minutes);

            }
            else
            {
                TimeLimitEndLogic();
                if (countdown != null)
                {
                    StopCoroutine(countdown);
                }
                // On the first step countdown is not yet set, so it must end here too.
                yield break;
            }

            // The text refreshes once a minute, so expiry can be noticed up to 60 seconds late.
            yield return _waitForSeconds;
        }
    }

    private void SetTextStyle(bool ison)
    {
        if (ison)
        {
            _stateText.text = stateInfos[0];
            _stateText.color = ColorHelper.Ui_Common;
            // The state text must carry an Outline component, or GetComponent returns null and
            // this line throws.
            _stateText.GetComponent<Outline>().enabled = false;
        }
        else
        {
            _stateText.text = stateInfos[1];
            _stateText.color = Color.white;
            _stateText.GetComponent<Outline>().enabled = true;
        }
    }

    /// <summary>
    /// Returning true lets the click buy the item; returning false opens the gem dialog instead.
    /// </summary>
    protected abstract bool GemIsEnough();

    public abstract void Init(string value);
}
