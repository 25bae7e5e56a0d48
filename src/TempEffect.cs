/*
 * Waits delayTime seconds after any 2D collision, then fades the sprite's alpha to zero over
 * animTime with ease-in and deactivates the GameObject.
 */
using DG.Tweening;
using UnityEngine;

public class TempEffect : MonoBehaviour {
    public float delayTime = 0.5f;

    public float animTime = 0.5f;

    private SpriteRenderer _spriteRenderer;

    // Use this for initialization
    private void Awake() {
        _spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    private void OnCollisionEnter2D(Collision2D other) {
        // Each collision schedules its own Dismiss, so several hits queue several fades.
        Invoke("Dismiss", delayTime);
    }

    private void Dismiss() {
        var sequece = DOTween.Sequence();
        sequece.Append(_spriteRenderer.DOFade(0, animTime).SetEase(Ease.InQuad));
        sequece.OnComplete(() => { gameObject.SetActive(false); });
    }
}
