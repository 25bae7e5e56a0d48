/*
 * Exposes a static delegate that shows or hides this object, assigned once Start runs.
 */
using UnityEngine;

public class _ActiveCatWin : MonoBehaviour
{
    public delegate void DoSomething(bool isActive);
    public static DoSomething setActiveCat;

    private void Start()
    {
        // Each instance overwrites the shared delegate; it stays null until some Start runs.
        setActiveCat = ActiveCatWin;
    }
    private void ActiveCatWin(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
