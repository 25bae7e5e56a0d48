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

    #region Transform
    /// <summary>
    /// Sets the world x position, keeping y and z.
    /// </summary>
    public static void SetPos_X(this Transform transform, float x)
    {
        var position = transform.position;
        position.x = x;
        transform.position = position;
    }
    #endregion

    #region Find
    /// <summary>
    /// Finds a descendant by name, depth first; T is GameObject or one of its components. Null
    /// when none has that name.
    /// </summary>
    public static T Find<T>(this GameObject gameObject, string name) where T : Object
    {
        Transform transform = gameObject.transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.name == name)
            {
                if (typeof(T) == typeof(GameObject))
                {
                    return child as T;
                }
                return child.GetComponent<T>();
            }
            T found = child.Find<T>(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
    #endregion
}
