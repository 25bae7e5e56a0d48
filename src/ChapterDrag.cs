/*
 * Turns a horizontal drag into chapter paging on the level selector by comparing the mouse
 * position at drag start with its position at drag end; Init must supply the controller before any
 * drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChapterDrag:MonoBehaviour,IDragHandler,IBeginDragHandler,IEndDragHandler
{
    private LevelSelectorController ctrl;
    float sensitivity = 0.1f;
    public void Init(LevelSelectorController ctrl) {
        this.ctrl = ctrl;
    }
    public void OnDrag(PointerEventData eventData)
    {
       
    }

    Vector3 dragPos;
    public void OnBeginDrag(PointerEventData eventData)
    {
        dragPos = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A rightward drag (e.g. x from 300 to 450 pixels) pages back, and a leftward one pages
        // forward.
        if (Input.mousePosition.x - dragPos.x >  sensitivity)
        {
            ctrl.OnButtonPreviousChapterClicked();
            return;
        }

        if (Input.mousePosition.x - dragPos.x <  -sensitivity)
        {
            ctrl.OnButtonNextChapterClicked();
        }
    }
}
