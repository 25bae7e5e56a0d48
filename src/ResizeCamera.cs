/*
 * Sets the orthographic camera size from the screen aspect on Awake, then moves Danger/Bottom 0.6
 * below the visible bottom edge.
 */
using UnityEngine;

public class ResizeCamera : MonoBehaviour
{
    void Awake()
    {
        float WidthHeight = 9f / 16;
        float scale = (float)Screen.width / Screen.height;
        var camera = GetComponent<Camera>();
        if (ScreenHelper.isPad())
        {
            // On a 1080x1920 screen, scale is 0.5625, which gives a size of 9.6, or 12.8 on a pad.
            camera.orthographicSize = WidthHeight / scale * 9.6f * 4/3;
        }
        else
        {
            camera.orthographicSize = WidthHeight / scale * 9.6f;
        }

        var bottom = GameObject.Find("Danger/Bottom");
        if (null != bottom)
        {
            var pos = bottom.transform.position;
            pos.y = -camera.orthographicSize-0.6f;
            bottom.transform.position = pos;
        }
    }
}
