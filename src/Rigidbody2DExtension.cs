/*
 * Extension methods that push a Rigidbody2D away from a point as an impulse, or push a given
 * parent body at the child's position. A radius-based overload adds linear falloff and a constant
 * upward push.
 */
using UnityEngine;

public static class Rigidbody2DExtension {
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce,float torqueForce, Vector3 explosionPosition, float explosionRadius) {
        if (!body) {
            return;
        }

        // If the body has no collider, a BoxCollider2D is added and left on it, so its bounds
        // centre can be used.
        Collider2D col = body.GetComponent<Collider2D>();
        if (!col) {
            col = body.gameObject.AddComponent<BoxCollider2D>();
        }

        Vector2 bodyCenter = col.bounds.center;
        // The direction is not normalized, so the push grows with distance: 3 units away with
        // force 10 gives an impulse of 30.
        Vector2 dir = (bodyCenter - (Vector2)explosionPosition);

        body.AddForceAtPosition(dir * explosionForce, bodyCenter, ForceMode2D.Impulse);
        
    }
    
    public static void AddExplosionForceToParent(this Rigidbody2D body, Rigidbody2D parent, float explosionForce,float torqueForce, Vector3 explosionPosition, float explosionRadius) {
        if (!body) {
            return;
        }

        Collider2D col = body.GetComponent<Collider2D>();
        if (!col) {
            col = body.gameObject.AddComponent<BoxCollider2D>();
        }

        Vector2 bodyCenter = col.bounds.center;
        Vector2 dir = (bodyCenter - (Vector2)explosionPosition);

        if (parent != null) {
            parent.AddForceAtPosition(dir * explosionForce, bodyCenter, ForceMode2D.Impulse);
        }
    }

    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce,Vector3 explosionPosition, float explosionRadius, float upliftModifier) {
        var dir = (body.transform.position - explosionPosition);
        // Falloff is linear: radius 5 and distance 2 give 0.6, so force 10 becomes 6, and at or
        // past the radius the push is zero.
        float wearoff = 1 - (dir.magnitude/explosionRadius);
        Vector3 baseForce = dir.normalized*(wearoff > 0 ? explosionForce : 0)*wearoff;
        body.AddForce(baseForce);

        // This uplift depends only on upliftModifier and the radius, not on distance.
        float upliftWearoff = 1 - upliftModifier/explosionRadius;
        Vector3 upliftForce = Vector2.up*explosionForce*upliftWearoff;
        body.AddForce(upliftForce);
    }
    
}
