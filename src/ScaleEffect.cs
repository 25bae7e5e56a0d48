/*
 * Snaps the object to startValue on Start, then tweens it with DOTween to targetValue over
 * duration seconds with the chosen ease, playing once.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleEffect : MonoBase
{
    private void Start()
    {
        this.transform.localScale = startValue;
        this.transform.DOScale(targetValue, duration).SetEase(easeType);
    }

    [SerializeField] private Vector3 startValue = Vector3.zero;
    [SerializeField] private Vector3 targetValue = Vector3.one;

    [SerializeField] private float duration = 1f;

    [SerializeField] private Ease easeType = Ease.OutBack;

}
