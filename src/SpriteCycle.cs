using System.Collections.Generic;
using UnityEngine;


[ExecuteInEditMode]
public class SpriteCycle : MonoBehaviour
{
    [Range(0, 1)] public float offset = 0;
    public  List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();
    private float totalWidth = 1;

    private float mPosition;
    public float position
    {
        get {
            return mPosition;
        }
        set
        {
            // Work in unscaled local units so the scroll distance matches the world distance at
            // any localScale.x; a scale of zero or less is left undivided. The getter returns the
            // value as set.
            float scale = transform.localScale.x;
            mPosition = value;
            float unscaled = value;
            if (scale > 0) unscaled /= scale;
            Vector3 localPos = Vector3.zero;
            // Sprites are laid end to end from the origin, and totalWidth is the length of one
            // full cycle.
            totalWidth = 0;
            for (int i = 0; i < spriteRenderers.Count; i++)
            {
                SpriteRenderer spriteRenderer = spriteRenderers[i];
                if (spriteRenderer && spriteRenderer.sprite)
                {
                    spriteRenderer.transform.localPosition = localPos;
                    localPos.x += spriteRenderer.sprite.bounds.size.x;
                    totalWidth += spriteRenderer.sprite.bounds.size.x;
                }
            }
            // C# % keeps the sign of unscaled, so offsetX lies strictly between -totalWidth and
            // totalWidth. Example: widths 2 and 2 give totalWidth 4; position 5 gives offsetX 1
            // and x values 1 and 3.
            float offsetX = unscaled % totalWidth;    //矫正取余数的情况
            for (int i = 0; i < spriteRenderers.Count; i++)
            {
                SpriteRenderer spriteRenderer = spriteRenderers[i];
                if (spriteRenderer && spriteRenderer.sprite)
                {
                    Vector3 pos = spriteRenderer.transform.localPosition + Vector3.right * offsetX;
                    // A sprite wholly left of the origin wraps to the right end, and one past the
                    // end wraps back, so the strip stays seamless.
                    if (pos.x <= -spriteRenderer.sprite.bounds.size.x)
                    {
                        pos.x += totalWidth;
                    }
                    else if (pos.x > totalWidth)
                    {
                        pos.x -= totalWidth;
                    }
                    // offset moves the whole strip left by that fraction of one cycle; 0.5 on a
                    // width of 4 shifts it by 2.
                    pos.x -= offset * totalWidth;
                    spriteRenderer.transform.localPosition = pos;
                }
            }
        }
    }

    void Awake()
    {
        // Rebuild the layout at start and after every inspector edit, including in edit mode.
        position = 0f;
    }

    void OnValidate()
    {
        position = 0f;
    }
}
