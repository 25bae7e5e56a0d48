/*
 * Collects the star when a CanTriggerStar collider enters: it adds to the game's star count, then
 * floats the star up and fades it out.
 */
using DG.Tweening;
using UnityEngine;

public class GetStar : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<CanTriggerStar>()!=null )
        {
            GameController.Instance.AddStartCount();
            Destroy(GetComponent<Rigidbody2D>());
            Destroy(GetComponent<CircleCollider2D>());
            transform.DOMove(transform.position+Vector3.up,0.5f).OnComplete(()=> {
                    Destroy(gameObject);
                });

            // Both tweens last 0.5 seconds, so the fade ends just as the move's callback destroys
            // the star.
            transform.GetComponent<SpriteRenderer>().DOColor(new Color(1,1,1,0),0.5f);
        }
    }
}
