/*
 * Static screen helpers. isPad tests for a portrait 3:4 aspect ratio. HighlyAdapted and
 * WidthAdapted set a CanvasScaler's matchWidthOrHeight to 1 (scale by height) or 0 (scale by
 * width). Each looks for the scaler on the object first, then up its parents. The generic and
 * GameObject overloads behave the same way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScreenHelper
{
    #region 是否是PAD
    /// <summary>
    /// 是否是PAD
    /// </summary>
    /// <returns></returns>
    public static bool isPad()
    {
        // The float cast avoids integer division. Example: 1536x2048 gives 0.75, which is true;
        // 1080x1920 gives 0.5625, which is false; landscape 2048x1536 gives 1.333, which is false.
        return Math.Abs((float)Screen.width / Screen.height - 0.75f) < 0.01f;
    }
    #endregion

    #region 全机高度屏配置
    /// <summary>
    /// 全机高度屏配置（不建议在Awake和Start中使用，UI对象还未被实例化，可改用Update进行调用）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    public static void HighlyAdapted<T>(T obj) where T : MonoBehaviour
    {
        CanvasScaler canvasScaler;
        canvasScaler = obj.GetComponent<CanvasScaler>();
        // Unity's bool conversion is false for a missing or destroyed component.
        if (canvasScaler)
        {
            canvasScaler.matchWidthOrHeight = 1;
            // Returning here leaves any parent scaler unchanged.
            return;
        }
        // Falls back to the nearest CanvasScaler above the object; if there is none, nothing
        // changes.
        canvasScaler = obj.GetComponentInParent<CanvasScaler>();
        if (canvasScaler)
            canvasScaler.matchWidthOrHeight = 1;
    }

    /// <summary>
    /// 全机高度屏配置（不建议在Awake和Start中使用，UI对象还未被实例化，可改用Update进行调用）
    /// </summary>
    /// <param name="obj"></param>
    public static void HighlyAdapted(GameObject obj)
    {
        CanvasScaler canvasScaler;
        canvasScaler = obj.GetComponent<CanvasScaler>();
        if (canvasScaler)
        {
            canvasScaler.matchWidthOrHeight = 1;
            return;
        }
        canvasScaler = obj.GetComponentInParent<CanvasScaler>();
        if (canvasScaler)
            canvasScaler.matchWidthOrHeight = 1;
    }
    #endregion

    #region 全机宽度屏配置
    /// <summary>
    /// 全机宽度屏配置（不建议在Awake和Start中使用，UI对象还未被实例化，可改用Update进行调用）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    public static void WidthAdapted<T>(T obj) where T : MonoBehaviour
    {
        CanvasScaler canvasScaler;
        canvasScaler = obj.GetComponent<CanvasScaler>();
        if (canvasScaler)
        {
            // 0 puts full weight on width, so UI scales with screen width.
            canvasScaler.matchWidthOrHeight = 0;
            return;
        }

        canvasScaler = obj.GetComponentInParent<CanvasScaler>();
        if (canvasScaler)
            canvasScaler.matchWidthOrHeight = 0;
    }

    /// <summary>
    /// 全机宽度屏配置（不建议在Awake和Start中使用，UI对象还未被实例化，可改用Update进行调用）
    /// </summary>
    /// <param name="obj"></param>
    public static void WidthAdapted(GameObject obj)
    {
        CanvasScaler canvasScaler;
        canvasScaler = obj.GetComponent<CanvasScaler>();
        if (canvasScaler)
        {
            canvasScaler.matchWidthOrHeight = 0;
            return;
        }

        canvasScaler = obj.GetComponentInParent<CanvasScaler>();
        if (canvasScaler)
            canvasScaler.matchWidthOrHeight = 0;
    }
    #endregion
}
