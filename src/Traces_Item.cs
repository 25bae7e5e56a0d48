/*
 * Shop entry for one trace skin. Init parses the type name and loads the price and icon. Unity's
 * Start then finds the saved entry for that type; if it is active or time-limited, Start updates
 * the UI, sets the toggle to whether this trace is selected, and shows a countdown for
 * time-limited items. The overrides report shop events and keep SkinData's selection and state in
 * step.
 */
using UnityEngine;

public class Traces_Item : SkinItemBase {
	private TraceType _traceType;

	public override void Init(string type)
	{
		base.Start();
		
		// Enum.Parse throws if the string names no TraceType. Init must run before Start, because
		// Start looks up _traceType.
		_traceType = (TraceType)System.Enum.Parse(typeof(TraceType), type);

		price = Singleton<SkinSystemModel>.Instance.GetTracesPrice((int)_traceType);

		_priceText.text = price.ToString(string.Empty);
		_image.sprite = Resources.Load<Sprite>($"Sprites/SkinItem/Traces/{_traceType}");
		_image.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 250f);
	}

	private void Start()
	{
		ItemData = Singleton<SkinSystemModel>.Instance.SkinData.Skin_Traces.Find(p => { return p.ID == (int)_traceType; });

		if (ItemData != null)
		{
			if (ItemData.State == (int)SkinItemState.Active || ItemData.State == (int)SkinItemState.TimeLimit)
			{
				ChangeUIComponent();
				base.ToggleOnClickEvent(Singleton<SkinSystemModel>.Instance.SkinData.Traces == _traceType);

				if (ItemData.State == (int)SkinItemState.TimeLimit)
				{
					ShowCountdown();
				}
			}
		}
	}

    protected override bool GemIsEnough()
    {
		var result = Singleton<DiamondSystemModel>.Instance.DiamondIsEnough(price);
		// The event label is "no_money" when diamonds are short and "buy" otherwise.
		PlatformUtils.ReportEvent("skin_shop", result == false ? "no_money" : "buy", $"trace_{_traceType}_{price}");
		return result;
    }

    protected override void ToggleOnClickEvent(bool ison)
    {
		base.ToggleOnClickEvent(ison);

		if (ison)
		{
			Singleton<SkinSystemModel>.Instance.SkinData.Traces = _traceType;

			PlatformUtils.ReportEvent("skin_shop", "select", $"trace_{_traceType}");
		}
	}

    protected override void AddLocalData()
    {
		base.AddLocalData();

		var item = Singleton<SkinSystemModel>.Instance.SkinData.Skin_Traces.Find(p => { return p.ID == (int)_traceType; });
		item.State = (int)SkinItemState.Active;
    }

    protected override void TimeLimitEndLogic()
    {
		base.TimeLimitEndLogic();

		Singleton<SkinSystemModel>.Instance.GetSkinItem(Skin_Type.Traces, (int)_traceType).State = (int)SkinItemState.Lock;
		// When the time limit ends, the item is locked and the selection falls back to Common.
		Singleton<SkinSystemModel>.Instance.SkinData.Traces = TraceType.Common;
	}
}
