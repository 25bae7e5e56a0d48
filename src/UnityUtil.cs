using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Color is a struct, so it must be copied, changed and assigned back; a null target is ignored.
/// </summary>
public static class UnityUtil
{
    #region ModifyGraphicAlpha
    /// <summary>
    /// Changes a image component opacity.
    /// </summary>
    public static void SetAlpha(this SpriteRenderer renderer, float alpha)
    {
        if (null != renderer)
        {
            var color = renderer.color;
            color.a = alpha;
            renderer.color = color;
        }
    }

    public static void SetAlpha(this Image image, float alpha)
    {
        if (null != image)
        {
            var color = image.color;
            color.a = alpha;
            image.color = color;
        }
    }
    #endregion
}
