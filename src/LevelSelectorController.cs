using UnityEngine;

/// <summary>
/// The level select screen: it shows one chapter at a time, stepped by its buttons or a drag.
/// </summary>
public class LevelSelectorController : MonoBehaviour
{
    [SerializeField]
    private ChapterDrag _chapterDrag;

    private void Start()
    {
        if (_chapterDrag)
        {
            _chapterDrag.Init(this);
        }
    }

    /// <summary>
    /// Shows the chapter before, not going below the first (0).
    /// </summary>
    public void OnButtonPreviousChapterClicked()
    {
        if (Singleton<SaveDateCtrl>.Instance.CurrentChapter > 0)
        {
            Singleton<SaveDateCtrl>.Instance.CurrentChapter--;
        }
    }

    public void OnButtonNextChapterClicked()
    {
        Singleton<SaveDateCtrl>.Instance.CurrentChapter++;
    }
}
