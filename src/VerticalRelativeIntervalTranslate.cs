/*
 * Moves a Rigidbody2D up and down between its starting height and distance away from it, by
 * setting its vertical velocity on every physics step. Start records the starting y, the pause
 * clock and the first direction, so the body first waits timeInterval seconds before moving.
 */
using UnityEngine;


public class VerticalRelativeIntervalTranslate : MonoBehaviour
{
    public float distance = 0; //上下滑动距离
    public float speed = 5f; //速度

    public float timeInterval = 0; //时间间隔
    public bool upDirect = true; //滑动方向 true 代表 上滑

    private int direction = 1;

    private float originY = 0; //初始高度
    private float lastTime = 0; //上一次改变方向时间

    private void Start()
    {
        originY = transform.position.y;
        lastTime = Time.realtimeSinceStartup;
        direction = (upDirect ? 1 : -1);
    }

    void FixedUpdate()
    {
        // The pause uses real time, so it ignores Time.timeScale. Zeroing the velocity holds the
        // body still.
        if ((Time.realtimeSinceStartup - lastTime) < timeInterval)
        {
            this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            return;
        }


        if (upDirect)
        {
            // For example, with originY 0 and distance 2, the body turns down at y >= 2. At y <= 0
            // it turns up and restarts the pause.
            if (transform.position.y >= (originY + distance))
            {
                direction = -1;
            }
            else if (transform.position.y <= originY)
            {
                lastTime = Time.realtimeSinceStartup;
                direction = 1;
            }

            this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed * direction);
        }
        else
        {
            if (transform.position.y <= (originY - distance))
            {
                direction = 1;
            }
            else if (transform.position.y >= originY)
            {
                lastTime = Time.realtimeSinceStartup;
                direction = -1;
            }

            this.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed * direction);
        }
    }
}
