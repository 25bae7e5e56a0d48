/*
 * Rocks the attached image back and forth forever. It starts tilted -30 degrees and 0.2 units
 * left, then swings to the mirrored tilt and offset and yoyos back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShakeAnim : MonoBehaviour
{
    private Image _image;

    private void Start()
    {
        _image = GetComponent<Image>();
        _image.transform.localEulerAngles = new Vector3(0f, 0f, -30f);

        // p is read before the shift, so the swing stays centred on the original x, running from
        // p.x - 0.2 to p.x + 0.2.
        var p = _image.transform.position;
        _image.transform.SetPos_X( p.x - 0.2f);

        var sequence = DOTween.Sequence();//创建队列
        
        //让物体先倒，在回到原来位置
        sequence.Append(_image.transform.DORotate(new Vector3(0, 0, 30), 0.4f).SetEase(Ease.Linear));
        sequence.Join(_image.transform.DOMoveX(p.x + 0.2f, 0.4f).SetEase(Ease.Linear));
        //设置循环
        sequence.Play<Sequence>().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear); ;
    }

 
}
