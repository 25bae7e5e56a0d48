/*
 * Shows either the horizontal or vertical pipe model and toggles water flow on both faucets
 * together, from a click or a WAKE_UP_GAME event. Init runs in Awake, which ExecuteInEditMode also
 * runs in the editor, so the chosen model is shown there too; it also hands each faucet its
 * spout's up direction and the shared startForce.
 */
using UnityEngine;
using static Reg;

[ExecuteInEditMode]
public class WaterPipe : MonoBehaviour,IWakeUpHandler
{

    public enum EWaterPipe
    {
        Horizontal_Pipe,
        Vertical_Pipe
    }

    public EWaterPipe _EWaterPipe;

    [SerializeField]
    private GameObject PipeHor;
    [SerializeField]
    private GameObject PipeVer;

    [SerializeField]
    private WaterPipe_faucet waterPipe_hor;
    [SerializeField]
    private WaterPipe_faucet waterPipe_ver;


    private bool bl_Play;
    [SerializeField]
    private float startForce;
    void Awake()
    {
        Init();
    }
    void Start()
    {
        // Subscription starts in Start, so wake-up events raised before then are not received.
        Reg.EventDispatcher.AddEventListener<AppEvent>(AppEventType.WAKE_UP_GAME, OnWakeUp);
    }
    private void OnDestroy()
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent>(AppEventType.WAKE_UP_GAME, OnWakeUp);
    }
    void Update()
    {
    }

    private void Init()
    {
        ChangeModel(_EWaterPipe);
        // Faucets aim along their spout's up vector; the Vector3 becomes WaterDir's Vector2 by
        // dropping z.
        waterPipe_hor.WaterDir = waterPipe_hor.initWaterPoint.transform.up;
        waterPipe_ver.WaterDir = waterPipe_ver.initWaterPoint.transform.up;
        waterPipe_hor.startForce = startForce;
        waterPipe_ver.startForce = startForce;
    }

    private void ChangeModel(EWaterPipe _EWaterPipe)
    {
        switch (_EWaterPipe)
        {
            case EWaterPipe.Horizontal_Pipe:
                if (!PipeHor.activeSelf)
                {
                    PipeHor.SetActive(true);
                }
                if (PipeVer.activeSelf)
                {
                    PipeVer.SetActive(false);
                }
                break;
            case EWaterPipe.Vertical_Pipe:
                if (PipeHor.activeSelf)
                {
                    PipeHor.SetActive(false);
                }
                if (!PipeVer.activeSelf)
                {
                    PipeVer.SetActive(true);
                }
                break;
        }
    }

    public void OnTriggerOnOff() {
        // bl_Play starts false, so the first toggle starts both faucets; it tracks only toggles
        // made here.
        bl_Play = !bl_Play;
        if (bl_Play)
        {
            waterPipe_hor.Play();
            waterPipe_ver.Play();
        }
        else
        {
            waterPipe_hor.Stop();
            waterPipe_ver.Stop();
        }
    }

    public void OnWakeUp(AppEvent eventData)
    {
        OnTriggerOnOff();
    }
}
