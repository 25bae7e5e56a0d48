using UnityEngine;
using static Reg;

public class ElectricBase : MonoBase
{

    /// <summary>
    /// 开关状态
    /// </summary>
    public bool isOn { get; set; } = true;
    /// <summary>
    /// 运行状态
    /// 父节点为 ElectricTrigger 的类使用
    /// </summary>
    public bool isRuning { get; set; } = true;


    protected virtual void Awake()
    {
        // Subscribes in Awake so the switch's Start broadcast is received. Subclasses that
        // override this must call base, or they miss switch events.
        EventDispatcher.AddEventListener<AppEvent<bool>>(AppEventType.SET_ISON, SetIsOn);
    }

    protected virtual void OnDestroy()
    {
        EventDispatcher.RemoveEventListener<AppEvent<bool>>(AppEventType.SET_ISON, SetIsOn);
    }

    /// <summary>
    /// 设置开关状态
    /// </summary>
    /// <param name="evt"></param>
    protected virtual void SetIsOn(AppEvent<bool> evt)
    {
        isOn = evt.Data;
    }

    
}
