/*
 * Shows a tutorial overlay: a mask that shrinks onto a target, a hand that loops a tap or move
 * animation, and a background with settable alpha. The setters should run before Start, because
 * Start takes the mask's current scale and the hand's position as the resting state for its
 * DOTween animations. Awake binds the canvas to the main camera. With OnClickHide set, a left
 * click destroys the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class TutorialPanel : MonoBehaviour
{
    [SerializeField] Image _mask;
    [SerializeField] Image _hand;
    [SerializeField] Image _halo;
    [SerializeField] Image background;

    /// <summary>
    /// This is the end point of the move animation, and it is read only when handIsMove is true at
    /// Start.
    /// </summary>
    Vector3 move_target_pos;
    bool handIsMove = false;
    public bool OnClickHide { get; set; }

    /// <summary>
    /// Changes the panel background's alpha value;
    /// </summary>
    /// <param name="alpha"> The amuont which will be changed.
    ///                      If 0.0f,maks is transparency.
    ///                      If 1.0f,maks is opacity.</param>
    public void SetMaskAlpha(float alpha = 0.0f)
    {
        //panel mask opacity.
        UnityUtil.SetAlpha(background, alpha);
    }

    public void SetMask(Vector3 position, Vector3 scale, Space space)
    {
        _mask.transform.position = position;
        _mask.transform.localScale = scale;
    }

    public void SetMaskScale(Vector3 scale)
    {
        _mask.transform.localScale = scale;
    }

    public void SetClickHand(Vector3 position, Space space)
    {
        _hand.transform.position = position;
    }

    void Awake()
    {
        Canvas canvas = this.GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI";
            canvas.sortingOrder = 0;
        }
    }

    void Start()
    {
        PlayMaskAnime();
        if (handIsMove)
        {
            PlayHandClickAnime(move_target_pos);
        }else
        {
            _halo.gameObject.SetActive(false);
            PlayHandClickAnime();
        }
    }

    void PlayMaskAnime()
    {
        // The mask jumps to five times its set scale and eases back over 0.6 s, e.g. (1,1,1)
        // becomes (5,5,5), then returns to (1,1,1). DOKill first stops any scale tween already on
        // the mask.
        Vector3 scale = _mask.transform.localScale;
        _mask.transform.localScale = scale * 5;
        _mask.transform.DOKill();
        _mask.transform.DOScale(scale, 0.6f);
    }

    public void SetSortingOrder(int value)
    {
        // The result includes any Canvas on this object itself. With value 10 and three canvases
        // found, the orders become 11, 12 and 13.
        Canvas[] childs = this.GetComponentsInChildren<Canvas>();
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].sortingOrder = value + i + 1;
        }
    }

    void PlayHandClickAnime(Vector3 target)
    {
        _hand.transform.position = _hand.transform.position + new Vector3(1f, -0.5f, 0);
        // The same (1,-0.5,0) offset is applied to the target, so both ends of the move are
        // shifted alike.
        target = target + new Vector3(1f, -0.5f, 0);
        Sequence mySequence = DOTween.Sequence();
        mySequence.AppendInterval(0.3f);
        mySequence.Append(_hand.transform.DOMove(target, 1.5f));
        mySequence.Join(_hand.transform.DOScale(Vector3.one, 0.4f));
        mySequence.Play().SetLoops(-1);
        
    }
    void PlayHandClickAnime()
    {
        _hand.transform.position = _hand.transform.position + new Vector3(1f, -0.5f, 0);
        _hand.SetNativeSize();
        _halo.SetNativeSize();
        // The halo starts at zero scale. In each loop the hand dips to 0.9, then the halo grows
        // while fading over 1 s as the hand returns to 1.
        _halo.transform.localScale = Vector3.zero;

        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(_hand.transform.DOScale(Vector3.one * 0.9f, 0.4f));
        mySequence.Append(_halo.transform.DOScale(Vector3.one * 1f, 0.4f));
        mySequence.Join(_halo.DOFade(0, 1f));
        mySequence.Join(_hand.transform.DOScale(Vector3.one, 0.4f));
        mySequence.Play().SetLoops(-1);
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0)&&OnClickHide)
        {
            Destroy(this.gameObject);
        }
    }
}
