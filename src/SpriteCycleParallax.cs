/*
 * Drives a sibling SpriteCycle from a target transform, which falls back to the main camera when
 * none is assigned, with factor scaling each axis for parallax.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteCycle))]
public class SpriteCycleParallax : MonoBehaviour
{
    public Transform target;
    public Vector2 factor;
    private SpriteCycle spriteCicle;

    void Awake()
    {
        spriteCicle = GetComponent<SpriteCycle>();
    }

    void Start()
    {
        if (!target && Camera.main)
        {
            target = Camera.main.transform;
        }
    }

    void Update()
    {
        if (target && spriteCicle)
        {
            // Example: a target at x 10 with factor.x 0.5 sets the cycle position to 5.
            spriteCicle.position = (target.position.x * factor.x);
            var localPos = transform.localPosition;
            localPos.y = target.position.y * factor.y;
            transform.localPosition = localPos;
        }
    }
}
