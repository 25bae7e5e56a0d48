using UnityEngine;
using static Reg;
using UnityEngine.SceneManagement;

public class StyleGuideLogic : MonoBehaviour
{

    [SerializeField]
    private float timeLang;
    [SerializeField]
    private Canvas canvas;

    private float timer;
    private GameObject showHint;
    private GameObject shapes;
    private GameObject guideShape ;

    private string GuideName;
    private string ShapeName;

    
    /// <summary>
    /// Start runs before the first Update, so both names are set before Update uses them.
    /// </summary>
    void Start () {
        canvas.sortingLayerName = "UI";

        string _scenenName = SceneManager.GetActiveScene().name;
        // A scene named Game3 gives Guide_3 and ShapeRoot_3, since Replace changes every
        // occurrence of Game.
        GuideName = _scenenName.Replace("Game", "Guide_");
        ShapeName = _scenenName.Replace("Game", "ShapeRoot_");
	    
	}

    public void Init(Camera camera)
    {
        canvas.worldCamera = camera;
    }

    /// <summary>
    /// Update instantiates the scene's shape root and optional hint, then waits timeLang seconds.
    /// It then shows the guide shape, hides the hint and fires the wake-up and first-draw events.
    /// Four seconds later it destroys everything and resets the timer.
    /// </summary>
    void Update()
    {
        // Destroyed objects compare equal to null, so after a reset the next frame builds
        // everything again.
        if (shapes == null)
        {
            shapes = Instantiate(LevelGuideManager.Instance.GetSceneShapeRootPrefab(ShapeName));
            guideShape = shapes.transform.Find("GuideShape").gameObject;
            GameObject hint = LevelGuideManager.Instance.GetLevelPrefab(GuideName);
            if(null != hint )
            {
                showHint = Instantiate(hint);
                showHint.transform.SetParent(canvas.transform , false);
                showHint.SetActive(true);
            }
        }

        timer += Time.deltaTime;
        
        // Past timeLang this block runs on every frame, so both events are sent each frame until
        // the reset.
        if(timer > timeLang)
        {
            guideShape.SetActive(true);
            if (showHint)
            {
                showHint.SetActive(false);
            }

            Reg.EventDispatcher.DispatchEvent(AppEventType.WAKE_UP_GAME);
            Singleton<EventManager>.Instance.InvokingEvent(EventsType.FIRST_DRAWLINE);           
        }

        if (timer > timeLang + 4)
        {
            
            Destroy(shapes);
            Destroy(guideShape);
            if (showHint)
            {
                Destroy(showHint);  
            }
            timer = 0;  
        }
    }

    private void DestroySelf()
    {
        Destroy(shapes);
        Destroy(gameObject.transform.parent.gameObject);
    }
}
