using UnityEngine;

/// <summary>
/// The result screen's gem panel; the star animation fades it in through its canvas group.
/// </summary>
public class GemPanel : MonoBehaviour
{
    public CanvasGroup canvasGroup;
}
