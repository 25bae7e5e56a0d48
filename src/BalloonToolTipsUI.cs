/*
 * Shows a thought-balloon hint. The first three balloon images fade in one after another, then a
 * level guide prefab loaded from Resources fades in inside the last image. Everything hides after
 * 2.4 seconds or when the game is won. Show replays the sequence, and the static Instance points
 * at the most recently awakened component.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class BalloonToolTipsUI : MonoBehaviour
{
    public static BalloonToolTipsUI Instance;
    [SerializeField] Image[] _sprites;
    Image _targetSprite;
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Singleton<EventManager>.Instance.AddListenEvent(EventsType.GAME_WIN, Close);
        // The guide is parented under the last balloon image. Turning off raycastTarget stops it
        // from catching pointer raycasts.
        _targetSprite = Instantiate(Resources.Load<GameObject>(Singleton<SaveDateCtrl>.Instance.GetLevelGuidePrefab()), _sprites[_sprites.Length - 1].transform).GetComponent<Image>();
        _targetSprite.raycastTarget = false;
        Init();
        ShowThink();
        Invoke("Close", 2.4f);
    }
    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.RemoveListenEvent(EventsType.GAME_WIN, Close);
    }
    private void Init()
    {
        foreach (Image sprite in _sprites)
        {
            sprite.color = new Color(1, 1, 1, 0);
            
        }
    }
    public void Show()
    {
        Close();
        ShowThink();
        // A repeat Show does not cancel an earlier pending Close, so that one can still fire
        // first.
        Invoke("Close", 2.4f);
    }
    void PlaySound()
    {
        SoundHelper.Bubble();
    }
    void ShowThink()
    {
        Invoke("PlaySound", 1f);
        DoCircle(0, new Color(1, 1, 1, 1), 0.5f);
        DoCircle(1, new Color(1, 1, 1, 1), 0.6f);
        DoCircle(2, new Color(1, 1, 1, 1), 0.7f);
        // The guide is reset to transparent so it always fades from zero, starting as the last
        // circle begins.
        _targetSprite.color= new Color(1, 1, 1, 0);
        _targetSprite.DOColor(new Color(1, 1, 1, 1),0.5f).SetDelay(0.7f);
    }
    public void Close()
    {
        // Hides only once the last image has reached opaque white, so a Close made during the
        // fade-in leaves everything showing.
        if(_sprites[_sprites.Length-1].color==new Color(1,1,1,1))
        {
            
            _targetSprite.color= new Color(1, 1, 1, 0);
            foreach (Image sprite in _sprites)
            {
                sprite.color = new Color(1, 1, 1, 0);
                sprite.gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// With delays of 0.5, 0.6 and 0.7 seconds, circles 0, 1 and 2 start their 0.5-second fades in
    /// sequence.
    /// </summary>
    void DoCircle(int index,Color color,float delay)
    {
        _sprites[index].gameObject.SetActive(true);
        _sprites[index].DOColor(color, 0.5f).SetDelay(delay);
    }
}
