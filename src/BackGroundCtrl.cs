/*
 * On start, gives this object's UI Image the background sprite from the shared texture config.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGroundCtrl : MonoBehaviour
{
    void Start()
    {
        Image background = GetComponent<Image>();
        if (background)
        {
            background.sprite = Singleton<GameCtrl>.Instance.TextureConfig.BackGroundTextrue;
        }
        // This runs after the assignment, so during a screenshot capture the image is left with no
        // sprite.
        if(CaptureScreenshot.isRunning && background)
        {
            background.sprite = null;
        }
    }
}
