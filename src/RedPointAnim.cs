/*
 * Pulses the attached object's scale in a repeating, damped wobble after a delay. OnEnable starts
 * a coroutine that waits delayTime seconds and then builds a looping sequence, and OnDisable kills
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RedPointAnim : MonoBehaviour
{
    [SerializeField]
    private float delayTime = 1;
    [SerializeField]
    private float intervalTime = 1;
    private Sequence seq;
    private void OnEnable()
    {
        StartCoroutine(PlayButtenAnim());
    }

    // The pulse loops forever: it ends when the point is disabled or destroyed, and OnEnable starts
    // a new one.
    private void OnDisable()
    {
        if (seq != null)
            seq.Kill();
    }

    IEnumerator PlayButtenAnim()
    {
        yield return new WaitForSeconds(delayTime);

        seq = DOTween.Sequence();
        // Each step overshoots 1 by less and runs shorter than the one before, going 1.1, then
        // 0.97, then 1.02 and so on. It settles at 1 after about 0.88 seconds.
        seq.Append(transform.DOScale(Vector3.one * 1.1f, 0.3f).SetEase(Ease.OutBack));
        seq.Append(transform.DOScale(Vector3.one * 0.97f, 0.2f));
        seq.Append(transform.DOScale(Vector3.one * 1.02f, 0.135f));
        seq.Append(transform.DOScale(Vector3.one * 0.987f, 0.09f));
        seq.Append(transform.DOScale(Vector3.one * 1.009f, 0.06f));
        seq.Append(transform.DOScale(Vector3.one * 0.994f, 0.04f));
        seq.Append(transform.DOScale(Vector3.one * 1.004f, 0.027f));
        seq.Append(transform.DOScale(Vector3.one * 0.998f, 0.018f));
        seq.Append(transform.DOScale(Vector3.one * 1, 0.012f));
        // intervalTime is the rest at scale 1 between pulses.
        seq.AppendInterval(intervalTime);
        seq.SetLoops(-1);
    }
}
