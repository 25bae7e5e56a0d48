/*
 * Pops the object in from zero scale: it overshoots to 1.1, then swings to 0.97, 1.02 and smaller
 * each time, each step about two-thirds as long as the last, and settles at exactly 1 after 0.882
 * seconds.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleEffectUp : MonoBehaviour
{
    private void Start()
    {
        this.transform.localScale = Vector3.zero;
        var s = DOTween.Sequence();
        s.Append(this.transform.DOScale(Vector3.one * 1.1f, 0.3f).SetEase( Ease.OutBack));
        s.Append(this.transform.DOScale(Vector3.one * 0.97f, 0.2f));
        s.Append(this.transform.DOScale(Vector3.one * 1.02f, 0.135f));
        s.Append(this.transform.DOScale(Vector3.one * 0.987f, 0.09f));
        s.Append(this.transform.DOScale(Vector3.one * 1.009f, 0.06f));
        s.Append(this.transform.DOScale(Vector3.one * 0.994f, 0.04f));
        s.Append(this.transform.DOScale(Vector3.one * 1.004f, 0.027f));
        s.Append(this.transform.DOScale(Vector3.one * 0.998f, 0.018f));
        s.Append(this.transform.DOScale(Vector3.one * 1.0f, 0.012f));
    }
}
