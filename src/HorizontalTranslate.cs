/*
 * Bounces an object between world x min and max by setting its Rigidbody2D velocity each physics
 * step, reversing direction at either bound.
 */
using UnityEngine;

public class HorizontalTranslate : MonoBehaviour
{
    public float max;
    public float min;
    public float speed = 5;
    private int direction = 1;

    void FixedUpdate()
    {
        if (transform.position.x <= min)
        {
            direction = 1;
        }
        else if (transform.position.x >= max)
        {
            direction = -1;
        }
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(speed*direction, 0);
    }
}
