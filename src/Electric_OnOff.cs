/*
 * Switch that broadcasts power on or off to every SET_ISON listener and shows a matching button
 * sprite. Start applies the serialized initial state, and any trigger contact flips it. Update
 * keeps pushing the button's body along its up axis.
 */
using UnityEngine;

public class Electric_OnOff : MonoBehaviour {

    public enum OnOfftype
    {
        /// <summary>
        /// 开闸类型
        /// </summary>
        OpenBtn,
        /// <summary>
        /// 关闸类型
        /// </summary>
        CloseBtn,
    }

    [SerializeField]
    private OnOfftype _onOfftype;
    [SerializeField]
    private GameObject OnOffBtn;
    [SerializeField]
    private bool bl_isTrigger;    //开关是否被触发，默认为 false；
    [SerializeField]
    private Sprite[] buttonSprites;   //0:开闸；1：关闸

    private void Awake()
    {
        Init();
    }

    // Use this for initialization
    void Start () {
        if (bl_isTrigger)
        {
            CloseElectric();
        }
        else
        {
            OpenElectric();
        }
    }


    // Update is called once per frame
    void Update () {
        // Each frame adds a force of magnitude 2 along the button's local up axis, so OnOffBtn
        // needs a Rigidbody2D.
        OnOffBtn.GetComponent<Rigidbody2D>().AddForce(OnOffBtn.transform.up * 2);
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("there");
        TriggerBtn();
    }

    private void Init()
    {

    }

    /// <summary>
    /// 带枚举类型的触发
    /// 触发开闸关闸（ 能够触发两种类型，开（）或者：关（） ）
    /// </summary>
    private void TriggerBtn(OnOfftype onOfftype)
    {
        // Does nothing once the flag is true, so after its first call this overload never acts
        // again.
        if (bl_isTrigger)
        {
            return;
        }
        switch (onOfftype)
        {
            case OnOfftype.OpenBtn:
                OpenElectric();
                break;
            case OnOfftype.CloseBtn:
                CloseElectric();
                break;
            default:
                break;
        }

        bl_isTrigger = true;
    }

    /// <summary>
    /// 默认不带枚举的触发（切换开闸与关闸）
    /// </summary>
    private void TriggerBtn()
    {

        // A true flag opens and a false flag closes, then the flag flips; for example, false calls
        // CloseElectric and leaves the flag true.
        if (bl_isTrigger)
        {
            OpenElectric();
        }
        else
        {
            CloseElectric();
        }
        bl_isTrigger = !bl_isTrigger;

    }

    /// <summary>
    /// 开闸
    /// </summary>
    private void OpenElectric()
    {
        // Every listening ElectricBase stores this value in its isOn.
        Reg.EventDispatcher.DispatchEventWith<bool>(AppEventType.SET_ISON,true);
        OnOffBtn.GetComponent<SpriteRenderer>().sprite = buttonSprites[0];
    }
    /// <summary>
    /// 关闸
    /// </summary>
    private void CloseElectric()
    {
        Reg.EventDispatcher.DispatchEventWith<bool>(AppEventType.SET_ISON,false);
        OnOffBtn.GetComponent<SpriteRenderer>().sprite = buttonSprites[1];


    }

}
