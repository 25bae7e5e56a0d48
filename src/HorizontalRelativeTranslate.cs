/*
 * Moves a 2D body back and forth along x between originX+min and originX+max by setting its
 * velocity each physics step, where originX is its x at Start. StopTranslate halts the body and
 * makes it static, and StartTranslate resumes it as kinematic.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class HorizontalRelativeTranslate : MonoBehaviour
{
    public float max;
    public float min;
    public float speed = 5;
    private int direction = 1;
    private float originX;
    private bool isStop;
    private Rigidbody2D rig;
    // Use this for initialization
    void Start()
    {
        originX = transform.position.x;
        rig = GetComponent<Rigidbody2D>();
        StartTranslate();
    }

    void FixedUpdate()
    {
        // An empty or inverted range, such as min 2 and max 2, keeps the body still.
        if (min >= max)
        {
            MakeStop();
            return;
        }
        if(isStop)
        {
            MakeStop();
            return;
        }
        // Direction changes only at the bounds: with originX 3, min -1 and max 2, it turns at x 2
        // and x 5.
        if (transform.position.x <= originX + min)
        {
            direction = 1;
        }
        else if (transform.position.x >= originX + max)
        {
            direction = -1;
        }
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(speed * direction, 0);
    }

    private void MakeStop()
    {
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }

    public void StartTranslate()
    {
        if(null!=rig)
        {
            rig.bodyType = RigidbodyType2D.Kinematic;
        }
        isStop = false;
    }

    public void StopTranslate()
    {
        MakeStop();
        if(null!=rig)
        {
            rig.bodyType = RigidbodyType2D.Static;
        }
        
        isStop = true;
    }
}
