using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using UnityEngine.EventSystems;

public class HintEffectConfig
{
    public HintEffectDialog dialog;
    public Vector2 pos;
    public float waitTime; //手点完之后等待的时间
}

class HintEffectContext : DialogContext
{
    public float waitTime;
}

public class HintEffectDialog : BaseDialog
{
    private HintEffect _hintEffect;
    public override void Show(DialogContext context)
    {
        base.Show(context);
        // Only one finger effect lives per dialog; a second Show replaces the earlier instance
        // instead of stacking another.
        if(_hintEffect)
        {
            GameObject.Destroy(_hintEffect.gameObject);
        }
        _hintEffect = GameObject.Instantiate(Resources.Load<HintEffect>("Prefabs/UI/HintEffect"));
        _hintEffect.transform.position = Vector3.zero;
        // The context must be a HintEffectContext, otherwise this cast throws.
        HintEffectContext ctx = (HintEffectContext)context;
        _hintEffect.Init(this, ctx.waitTime);
    }
}
