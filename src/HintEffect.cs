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

/// <summary>
/// The finger effect: the hand taps once, then waitTime seconds after the tap the dialog hides
/// and the effect goes with it.
/// </summary>
public class HintEffect : MonoBehaviour
{
    [SerializeField]
    private Transform _hand;

    public void Init(HintEffectDialog dialog, float waitTime)
    {
        StartCoroutine(Play(dialog, waitTime));
    }

    private System.Collections.IEnumerator Play(HintEffectDialog dialog, float waitTime)
    {
        // One tap: the hand presses down for 0.2 s and comes back up.
        _hand.localScale = Vector3.one * 0.8f;
        yield return new WaitForSeconds(0.2f);
        _hand.localScale = Vector3.one;
        yield return new WaitForSeconds(waitTime);
        dialog.Hide();
        Destroy(gameObject);
    }
}
