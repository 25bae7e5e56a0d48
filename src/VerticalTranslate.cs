/*
 * Bounces a Rigidbody2D between min and max world y by setting its velocity to speed up or down on
 * every physics step, and reverses it at either bound.
 */
using UnityEngine;


public class VerticalTranslate : MonoBehaviour
{

    public float max = 0;
    public float min = 0;
    public float speed = 5f; //速度

    private int direction = 1;

    void FixedUpdate()
    {
        if (transform.position.y <= min)
        {
            direction = 1;
        }
        else if (transform.position.y >= max)
        {
            direction = -1;
        }

        this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed * direction);
    }
}
