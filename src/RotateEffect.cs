using DG.Tweening;
using UnityEngine;

public class RotateEffect : MonoBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Turns forever at a steady rate: one full turn every duration seconds; dir of -1 reverses
        // the direction.
        transform.DORotate(new Vector3(0, 0, -360*dir), duration, RotateMode.LocalAxisAdd).SetLoops(-1,LoopType.Incremental).SetEase(Ease.Linear);
    }
    [SerializeField] private int dir = 1;
    [SerializeField] private int duration = 12;
}
