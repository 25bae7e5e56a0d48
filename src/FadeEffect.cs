/*
 * Sets the Image's alpha to startValue, then uses DOTween to fade it to targetValue and back over
 * duration, repeating endlessly.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeEffect : MonoBase
{
    [SerializeField]
    private float targetValue = 1f;
    [SerializeField]
    private float duration = 2f;
    [SerializeField]
    private float startValue;

    void Start()
    {
        var image = GetComponent<Image>();
        UnityUtil.SetAlpha(image, startValue);
        image.DOFade(targetValue, duration).SetLoops(-1, LoopType.Yoyo);
    }
}
