/*
 * Sets the width to the height times the screen aspect once at start, keeping the height.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeightFit : MonoBase
{

    // Use this for initialization
    void Start()
    {
        RectTransform currRect = GetComponent<RectTransform>();
        if (currRect)
        {
           // The cast avoids integer division, which would turn 1920/1080 into 1 instead of about
           // 1.78.
           float aspect = Screen.width / (float)Screen.height;
            currRect.sizeDelta = new Vector2(aspect*currRect.sizeDelta.y,currRect.sizeDelta.y);

        }
    }
}
