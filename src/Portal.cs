/*
 * Teleports a Player-tagged collider between two linked portals with a tweened shrink, move and
 * grow, while each portal spins every frame. Both portals share a jump lock: entering one sets the
 * flag on both, so arriving at the exit cannot start a return trip. The entry portal clears both
 * flags resetTime seconds after the grow finishes.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class Portal : MonoBehaviour
{
    [SerializeField]
    protected Portal otherPortal;

    private bool jump;
    private float animTime = 0.67f;
    private float resetTime = 0.67f;

    private void Update()
    {
        // Unscaled time keeps the spin going at 270 degrees per second even when Time.timeScale is
        // zero.
        transform.Rotate(transform.forward * (Time.unscaledDeltaTime * -270f));
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!jump && other.CompareTag("Player") && null != otherPortal)
        {
            jump = true;
            otherPortal.jump = true;

            var rb = other.attachedRigidbody;
            var velocity = new Vector2(rb.velocity.x, rb.velocity.y);
            var angularVelocity = rb.angularVelocity;
            // Scale is captured before the shrink so the grow can restore it.
            var scale = new Vector3(other.transform.localScale.x, other.transform.localScale.y, other.transform.localScale.z);

            var sequence = DOTween.Sequence();
            sequence.Append(other.transform.DOScale(0, animTime).SetEase(Ease.InExpo));
            sequence.Join(other.transform.DOLocalMove(transform.position, animTime).SetEase(Ease.InExpo));
            sequence.OnComplete(() =>
            {
                rb.velocity = Vector2.zero;
                rb.transform.position = otherPortal.transform.position;
                rb.Sleep();

                var moveSequence = DOTween.Sequence();
                moveSequence.Append(other.transform.DOLocalMove(otherPortal.transform.position, animTime));
                moveSequence.OnComplete(() =>
                {
                    rb.velocity = Vector2.zero;

                    var scaleSequence = DOTween.Sequence();
                    scaleSequence.Append(other.transform.DOScale(scale, animTime).SetEase(Ease.OutExpo));
                    scaleSequence.OnComplete(() =>
                    {
                        Invoke("ResetOther", resetTime);
                    });

                    // The stored velocity is restored as soon as the grow starts, not when it
                    // ends.
                    rb.velocity = velocity;
                    rb.angularVelocity = angularVelocity;
                });
            });
        }
    }

    private void ResetOther()
    {
        jump = false;
        otherPortal.jump = false;
    }

    private void OnDestroy()
    {
        otherPortal = null;
    }
}
