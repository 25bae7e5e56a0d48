/*
 * Tracks whether static solid bodies overlap a slightly enlarged copy of the parent's collider and
 * reports this through the ElectricBase found above it. Start first snapshots the target's
 * existing colliders as a baseline, then TriggerConfig builds the enlarged trigger. Entering
 * static, non-trigger colliders set isRuning to false. Once exits shrink the list back to the
 * baseline size, isRuning turns true again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElectricTrigger : MonoBehaviour {
    private ElectricBase target;
    /// <summary>
    /// Baseline size of the collision list; isRuning returns to true only when the list is back at
    /// this size.
    /// </summary>
    private int count;
    private List<GameObject> _CollisionList = new List<GameObject>();   //碰撞对象列表
    private Transform parent;

    void Start()
    {
        parent = transform.parent;
        transform.localPosition = Vector3.zero;
        target = GetComponentInParent<ElectricBase>();
        // The target's own colliders are listed in advance so they never count as blockers. This
        // runs before TriggerConfig adds the trigger collider, so that collider is not part of the
        // baseline.
        Collider2D[] cs = target.GetComponentsInChildren<Collider2D>();
        foreach (var c in cs)
        {
            _CollisionList.Add(c.gameObject);
        }
        count = cs.Length;

        TriggerConfig();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        Rigidbody2D rb2D = other.gameObject.GetComponent<Rigidbody2D>();
        if (rb2D && rb2D.bodyType == RigidbodyType2D.Static)
        {
            Collider2D collider2D = other.gameObject.GetComponent<Collider2D>();
            if (collider2D && !collider2D.isTrigger && !_CollisionList.Contains(other.gameObject))
            {
                target.isRuning = false;
                _CollisionList.Add(other.gameObject);
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        Rigidbody2D rb2D = other.gameObject.GetComponent<Rigidbody2D>();
        // Exits count for static bodies and for objects with no Rigidbody2D; Remove only affects
        // objects already in the list.
        if (!rb2D || rb2D.bodyType == RigidbodyType2D.Static)
        {
            if (_CollisionList.Contains(other.gameObject))
            {
                _CollisionList.Remove(other.gameObject);
            }
            if (_CollisionList.Count == count)
            {
                target.isRuning = true;
            }
        }
    }

    /// <summary>
    /// 触发器配置
    /// </summary>
    private void TriggerConfig()
    {
        // When the parent's name contains "Line", the collider is read from its "Fill(Clone)"
        // child instead.
        GameObject t_go = transform.parent.gameObject;
        if (t_go.name.Contains("Line"))
        {
            t_go = t_go.transform.Find("Fill(Clone)").gameObject;
        }
        Collider2D t_c = t_go.GetComponent<Collider2D>();
        // Matches on the collider's full type name; other collider types get no trigger at all.
        switch (t_c.GetType().ToString())
        {
            case "UnityEngine.BoxCollider2D":

                BoxCollider2D tmpb2d = this.gameObject.AddComponent<BoxCollider2D>();
                BoxCollider2D b2d = (BoxCollider2D)t_c;
                // For example, a box whose bounds are 10 wide grows by UpRatio(10), about 0.035,
                // so its width is scaled by about 1.035.
                tmpb2d.size = new Vector2(b2d.size.x * (1 + UpRatio(b2d.bounds.size.x)), b2d.size.y * (1 + UpRatio(b2d.bounds.size.y)));
                tmpb2d.offset = b2d.offset;
                tmpb2d.isTrigger = true;
                tmpb2d.transform.localScale = Vector3.one;
                break;

            case "UnityEngine.CircleCollider2D":

                CircleCollider2D tmpc2d = this.gameObject.AddComponent<CircleCollider2D>();
                CircleCollider2D c2d = (CircleCollider2D)t_c;
                tmpc2d.radius = c2d.radius * (1 + UpRatio(c2d.bounds.size.x));
                tmpc2d.offset = c2d.offset;
                tmpc2d.isTrigger = true;
                tmpc2d.transform.localScale = Vector3.one;
                break;

            case "UnityEngine.PolygonCollider2D":

                PolygonCollider2D tmppo2d = this.gameObject.AddComponent<PolygonCollider2D>();
                PolygonCollider2D po2d = (PolygonCollider2D)t_c;
                tmppo2d.points = po2d.points;
                tmppo2d.isTrigger = true;
                // The points are copied unchanged. Enlargement comes from parenting the trigger
                // under a pivot at the bounds center and scaling that pivot, which grows the shape
                // around its center; the pivot is then put under the original parent.
                GameObject polyDotGo = new GameObject("Poly_Dot");
                polyDotGo.transform.position = t_c.bounds.center;
                this.transform.SetParent(polyDotGo.transform);
                polyDotGo.transform.localScale= new Vector2(1 + UpRatio(po2d.bounds.size.x), 1 + UpRatio(po2d.bounds.size.y));
                polyDotGo.transform.SetParent(parent);
                break;

        }
        
    }

    /// <summary>
    /// 长宽上升计算
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private float UpRatio(float value)
    {
        // The growth fraction falls as size rises: 0 gives 0.1 (10 percent) and 10 gives about
        // 0.035, so small colliders grow relatively more.
        return 0.1f * Mathf.Pow(0.9f, value);
    }

}
