/*
 * Scales a sprite background on wake-up so that it covers the first camera's view in world units.
 * It grows uniformly, only when an axis falls short.
 */
using UnityEngine;

public class BackgroundScaler : MonoBehaviour
{
    private SpriteRenderer background;
    private Vector2 sizeInWorld;
    private const float Offset = 0.01f;
   private void Awake()
    {
        
        background = GetComponent<SpriteRenderer>();
        Camera mCam = Camera.allCameras[0];

        Vector3 bottomRight = mCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
        Vector3 topLeft = mCam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
        Vector3 bottomLeft = mCam.ScreenToWorldPoint(new Vector3(0, 0, 0));
        // These are the view's width and height in world units, measured between screen corners.
        sizeInWorld = new Vector2(bottomRight.x - bottomLeft.x, topLeft.y - bottomLeft.y);

        // Height is tested first and width only if height already fits. For example, bounds height
        // 5 and view height 10 give a scale factor of 2.01.
        if (background.bounds.size.y < sizeInWorld.y)
            background.transform.localScale *= sizeInWorld.y / background.bounds.size.y + Offset;
        else if (background.bounds.size.x < sizeInWorld.x)
            background.transform.localScale *= sizeInWorld.x / background.bounds.size.x + Offset;

    }
}
