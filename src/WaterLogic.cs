/*
 * Moves a water body's level as floating objects displace it and reports the level to listeners.
 * Trigger callbacks record each tagged object's submerged mass in dic and keep totalMass as their
 * sum; Update compares that sum with the extra mass on massTatget's Rigidbody2D and scales the
 * parent vertically until they agree within 0.1, deriving the level height from that scale. After
 * GAME_WIN the level instead moves toward a height sent through SET_HorizontalHeight, and once it
 * reaches targetHeight_obj Update stops changing it.
 */
using System.Collections.Generic;
using System.Linq;
using static Reg;
using UnityEngine;

public class WaterLogic : MonoBase
{
    private float movespeed = 0.4f;//水体运动速度
    /// <summary>
    /// Keys are the submerged objects (the parent for "Fill" colliders); the entries' inWaterMass
    /// values sum to totalMass.
    /// </summary>
    Dictionary<GameObject, WaterItem> dic = new Dictionary<GameObject, WaterItem>();
    [SerializeField]
    private GameObject massTatget;
    [SerializeField]
    // 停止点
    private Transform targetHeight_obj;
    /// <summary>
    /// 体积
    /// </summary>
    float totalMass;

    // 开始质量
    private float startMass;

    // 水池开始的高度
    private float start_y;
    // 水池当前的高度
    private float thisHeight;

    private bool isGameWin;

    // 水平面
    private float horizontalHeight;
    // 水平目标
    private float horizontalHeight_target;

    // 初始大小
    private Vector3 startScale;
    private Rigidbody2D water_Rig;
    private Transform parent;

    private TempObj tempobj;
    void Awake()
    {
        EventManager.Instance.AddListenEvent(EventsType.GAME_WIN, GameWin);
        EventManager.Instance.AddListenEvent(EventsType.CAT_DRINK, CloseEffect);
        EventDispatcher.AddEventListener<AppEvent<float>>(AppEventType.SET_HorizontalHeight, (SetHorizontalHeight));
        gameObject.layer = LayerMask.NameToLayer("Water");
    }
    void OnDestroy()
    {
        EventManager.Instance.RemoveListenEvent(EventsType.GAME_WIN, GameWin);
        EventManager.Instance.RemoveListenEvent(EventsType.CAT_DRINK, CloseEffect);
        EventDispatcher.RemoveEventListener<AppEvent<float>>(AppEventType.SET_HorizontalHeight, (SetHorizontalHeight));
    }

    // Use this for initialization
    void Start()
    {
        water_Rig = massTatget.GetComponent<Rigidbody2D>();
        parent = this.transform.parent;
        startScale = parent.localScale;
        startMass = water_Rig.mass;
        ColliderConfig();
        // ColliderConfig must run first because it sets thisHeight; start_y is the object's y plus
        // half the trigger height, the top of the trigger when its pivot is centred.
        start_y = this.transform.position.y + thisHeight * 0.5f;
        horizontalHeight_target = horizontalHeight = start_y;
        EventDispatcher.DispatchEventWith(AppEventType.HORIZONTAL_PLANE, horizontalHeight);
    }

    // Update is called once per frame
    void Update()
    {
        // Reaching the stop height freezes the level; the win is reported once, and only when no
        // object named "Fish" exists, otherwise this check repeats each frame.
        if (horizontalHeight >= targetHeight_obj.position.y)
        {
            if (!isGameWin && GameObject.Find("Fish")==null)
            {
                isGameWin = true;
                EventManager.Instance.InvokingEvent(EventsType.TARGET_FINISH);
                EventDispatcher.DispatchEventWith(AppEventType.HORIZONTAL_PLANE, horizontalHeight);
            }
            return;
        }

        if (!isGameWin)
        {
            // Positive when the rigidbody's mass above its starting mass exceeds the tracked
            // submerged mass.
            float changeValue = water_Rig.mass - totalMass - startMass;
            if (Mathf.Abs(changeValue) > 0.1f)
            {
                float sign = changeValue <= 0 ? -1 : 1;

                Vector3 cur = parent.localScale;
                // Lerp with t 0.1 moves the scale by 0.1 times deltaTime against sign: at
                // deltaTime 0.02 with more submerged mass than extra mass (sign -1), scale 1
                // becomes 1.002, and with thisHeight 4 the level rises by 0.008.
                float lerpValue = Mathf.Lerp(cur.y, cur.y - Time.deltaTime * sign, 0.1f);
                parent.localScale = new Vector3(cur.x, lerpValue);
                horizontalHeight_target = horizontalHeight = start_y + (parent.localScale.y - startScale.y) * thisHeight;
            }
        }
        else
        {
            if (Mathf.Abs(horizontalHeight - horizontalHeight_target) > 0.1f)
            {
                Vector3 cur = parent.localScale;
                // Here the scale only shrinks, by movespeed times deltaTime (0.008 at deltaTime
                // 0.02), while the level is more than 0.1 from the target, and the height uses
                // twice thisHeight.
                float lerpValue = Mathf.Lerp(cur.y, cur.y - Time.deltaTime, movespeed);
                parent.localScale = new Vector3(cur.x, lerpValue);
                horizontalHeight = start_y + (parent.localScale.y - startScale.y) * thisHeight *2;
            }
        }


    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only "Line" and "Fill" colliders whose names lack "Segment" are handled; the stay and
        // exit handlers use the same filter.
        if ((!other.CompareTag("Line") && !other.CompareTag("Fill")) || other.name.Contains("Segment")) return;
        SoundHelper.InWater();
        GameObject obj = other.gameObject;
        if (other.CompareTag("Fill"))
        {
            MeshRenderer m = other.GetComponentInChildren<MeshRenderer>();
            if (m)
            {
                m.sortingLayerName = "Water";
            }
            obj = other.transform.parent.gameObject;
        }
        Renderer rend = obj.GetComponent<Renderer>();
        if (rend)
        {
            rend.sortingLayerName = "Water";
            rend.sortingOrder = -1;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if ((!other.CompareTag("Line") && !other.CompareTag("Fill")) || other.name.Contains("Segment")) return;
        GameObject o = other.gameObject;
        if (other.CompareTag("Fill"))
        {
            o = other.transform.parent.gameObject;
        }

        // The first stay counts a "Line" object's whole Rigidbody2D mass, which later stays
        // replace with the submerged part; "Fill" objects get an entry with isFlood false and add
        // nothing.
        if (!dic.ContainsKey(o))
        {
            //向水里面添加的物体不会被重复添加。
            //因为第一次添加的时候加进来了mass。可以作为初始状态

            if (other.CompareTag("Fill"))
            {
                dic.Add(o, new WaterItem());//遮静物体，不参与浮力计算
                return;
            }

            float mass = o.GetComponent<Rigidbody2D>().mass;
            dic.Add(o, new WaterItem { inWaterMass = mass, isFlood = true });
            totalMass += mass;
        }
        else
        {
            // Entries added without isFlood ("Fill") add no mass and are never recomputed.
            if (dic[o].isFlood == false)
            {
                return;
            }

            PolygonCollider2D tempCollider = other.GetComponent<PolygonCollider2D>();
            List<Vector2> tempList = new List<Vector2>();
            if (tempCollider)
            {
                tempCollider.points.ToList().ForEach(p => {
                    // Keeps collider points whose y plus the object's y lies at or below the
                    // level; rotation and scale are not applied, and an object without a polygon
                    // collider yields no points.
                    if (p.y + other.transform.position.y <= horizontalHeight)
                    {
                        tempList.Add(p);
                    }
                });
            }
            // The helper body with automatic mass takes this partial shape and its mass is read as
            // the submerged mass; an entry at 2 whose helper reads 0.5 lowers totalMass by 1.5.
            tempobj.Col.points = tempList.ToArray();

            float changemass = tempobj.Rig.mass - dic[o].inWaterMass;
            totalMass += changemass;
            dic[o].inWaterMass = tempobj.Rig.mass;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if ((!other.CompareTag("Line") && !other.CompareTag("Fill")) || other.name.Contains("Segment")) return;
        GameObject o = other.gameObject;
        if (other.CompareTag("Fill"))
        {
            o = other.transform.parent.gameObject;
        }
        // Only a SpriteRenderer goes back to the "Line" layer, while entering set any Renderer to
        // "Water".
        SpriteRenderer rend = o.GetComponent<SpriteRenderer>();
        if (rend)
        {
            rend.sortingLayerName = "Line";
            rend.sortingOrder = -1;
        }

        if (dic.ContainsKey(o))
        {
            // Subtracting the entry keeps totalMass equal to the sum over dic; "Fill" entries
            // subtract zero.
            totalMass -= dic[o].inWaterMass;
            dic.Remove(o);
        }
    }

    // 碰撞体积计算
    private void ColliderConfig()
    {
        // The helper sits at (999, 999) with no gravity, and useAutoMass lets its mass follow the
        // shape assigned in OnTriggerStay2D.
        GameObject o = new GameObject();
        o.transform.position = new Vector3(999, 999);
        Rigidbody2D r = o.AddComponent<Rigidbody2D>();
        r.gravityScale = 0;
        r.useAutoMass = true;
        PolygonCollider2D pol = o.AddComponent<PolygonCollider2D>();
        tempobj = new TempObj { Rig = r, Col = pol };

        PolygonCollider2D poll = this.gameObject.GetComponent<PolygonCollider2D>();
        // Without its own polygon this object copies massTatget's shape; either way the collider
        // becomes a trigger whose bounds height sets thisHeight.
        if (null == poll)
        {
            poll = this.gameObject.AddComponent<PolygonCollider2D>();
            poll.points = massTatget.GetComponent<PolygonCollider2D>().points;
        }
        poll.isTrigger = true;
        thisHeight = poll.bounds.size.y;
    }


    private void GameWin()
    {
        isGameWin = true;
    }


    private void SetHorizontalHeight(AppEvent<float> evt)
    {
        horizontalHeight_target = evt.Data;
    }

    private void CloseEffect()
    {
        // Runs on CAT_DRINK and turns off a BuoyancyEffector2D found under the parent.
        BuoyancyEffector2D b = transform.parent.GetComponentInChildren<BuoyancyEffector2D>();
        if (b)
        {
            b.enabled = false;
        }
    }
}
