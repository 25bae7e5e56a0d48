/*
 * Shows a reward item's sprite in a dialog and, when the reward button is pressed, makes that item
 * the current skin. Show receives a RewardItemContext, loads the sprite from Resources by its type
 * and asset_name, and scales it to fit; the reward handler later reads the same context. Start
 * wires both buttons and may start a one-time tutorial, which disables the dialog's other buttons
 * and is destroyed in Hide.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class RewardItemDialog : BaseDialog
{
    [SerializeField] private Image item;
    [SerializeField] private Button reward_btn;
    [FormerlySerializedAs("back_btn")]
    [SerializeField] private Button _backBtn;

    private RewardItemContext _context;
    private bool isHasGuide;
    private Vector3 guidePos ;
    private TutorialPanel tutor;
    protected override void Awake()
    {
        base.Awake();
        if (ScreenHelper.isPad())
        {
            ScreenHelper.HighlyAdapted<RewardItemDialog>(this);
        }

        // Captured once here, so the tutorial hand points to where the reward button was at Awake.
        guidePos = reward_btn.transform.position;
    }

    protected override void UpdateCamera()
    {
        base.UpdateCamera();
        // Adds 700 to the count of showing dialogs, so this dialog sorts above them; for example,
        // 2 showing gives 702. The tutorial panel is placed one above this.
        _canvas.sortingOrder = 500 + DialogUtil.CurrentShowingNum + 200;
    }

    public void OnDisable()
    {
        // Start passes false to setActiveCat, while disabling and destroying both pass true, so it
        // is restored however the dialog goes away.
        _ActiveCatWin.setActiveCat.Invoke(true);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        _ActiveCatWin.setActiveCat.Invoke(true);
    }
    
    protected override void Start()
    {
        _ActiveCatWin.setActiveCat.Invoke(false);
        
        base.Start();

        reward_btn.onClick.AddListener(OnClickRewardEvent);
        _backBtn.onClick.AddListener(OnClickBackEvent);
        
        ShowGuide();
    }

    protected override void Update()
    {
        // Escape, which Unity also raises for the Android back button, closes the dialog only
        // while it is showing.
        if (Input.GetKeyDown(KeyCode.Escape) && IsShowing)
        {
            SoundHelper.Button();
            Hide();
        }
    }

    private void OnClickRewardEvent()
    {
        SoundHelper.Button();
        if (_context != null)
        {
            // If the context is null, for instance when reward is pressed before Show, the dialog
            // just closes.
            Singleton<SkinSystemModel>.Instance.SetCurrenSkin(_context.type, _context.asset_name);
        }

        Hide();
    }

    private void OnClickBackEvent()
    {
        SoundHelper.Button();
        Hide();
    }

    public override void Hide()
    {
        // The tutorial panel is a separate object, so it goes with the dialog however it hides.
        if (isHasGuide && tutor)
        {
            Destroy(tutor.gameObject);
            isHasGuide = false;
        }
        base.Hide();
    }

    public override void Show(DialogContext context)
    {
        base.Show(context);
        _context = (RewardItemContext)context;
        item.sprite = Resources.Load<Sprite>("Sprites/SkinItem/" + _context.type + "/" + _context.asset_name);
        item.SetNativeSize();
        // Takes the larger of native width and height, and scaling by 250 over it makes that side
        // 250 units; for example, 500x300 gives scale 0.5 and a 250x150 image.
        float sizeDelta = item.GetComponent<RectTransform>().sizeDelta.x <= item.GetComponent<RectTransform>().sizeDelta.y
            ? item.GetComponent<RectTransform>().sizeDelta.y : item.GetComponent<RectTransform>().sizeDelta.x;
       
        item.transform.localScale = new Vector2(250f / sizeDelta, 250f / sizeDelta);
    }

    public void ShowGuide()
    {
        // The flag is set before the delayed panel appears, so the guide is offered only once
        // while SkinData keeps it.
        if(!Singleton<SkinSystemModel>.Instance.SkinData.IsHasGuide)
        {
            Singleton<SkinSystemModel>.Instance.SkinData.IsHasGuide = true;
            Timer.Schedule(1, () =>
            {
                this.tutor = Instantiate<TutorialPanel>(Resources.Load<TutorialPanel>("Prefabs/CatHome/TutorialPanel"));
            
                tutor.SetMaskScale(Vector3.one*6);
            
                tutor.SetClickHand(guidePos,Space.World);
            
                tutor.SetMaskAlpha(0.7f);
                isHasGuide = true;
                
                tutor.SetSortingOrder(_canvas.sortingOrder + 1);
                // Every button under the dialog, the back button included, is disabled and kept in
                // pendingButton. The reward button alone is then re-enabled, so it is the only one
                // the player can press.
                Button[] buttons = this.GetComponentsInChildren<Button>();
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].enabled = false;
                    pendingButton.Add(buttons[i]);
                }
                reward_btn.enabled = true;
                
            }, this);
        }
            
    }
}
