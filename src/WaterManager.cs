/*
 * Raises or lowers this object as numbered objects touch or leave it, and ends the level when it
 * climbs high enough. Add and Remove parse the number before the first '_' in the object's name,
 * adjust high by a step that shrinks as high grows, and tween the object there over 2 seconds;
 * bl_Win blocks all later changes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class WaterManager : MonoBehaviour {
    public static WaterManager Instance;

	// Use this for initialization
	void Awake () {
        Instance = this;
        high = this.transform.position.y;
        contactArea = new Dictionary<GameObject, int>();
	}

    const float localhigh = 5;
    const float highFloor1 = -9;
    public Dictionary<GameObject, int> contactArea;

    public float winValue;
    public float high;

    public void AddContactArea(GameObject obj)
    {
        if (bl_Win)
        {
            return;
        }
        if (!contactArea.ContainsKey(obj))
        {
            // A name without a leading integer makes Int32.Parse throw.
            int nameNumber = Int32.Parse(obj.name.Split('_')[0]);
            contactArea.Add(obj, nameNumber);
            if (nameNumber - 15 <= high)
            {
                // At high 0 the step is 1.2/15 = 0.08; at high 5 it is 1.2/20 = 0.06. Objects
                // numbered more than 15 above high are ignored.
                high += 1.2f / (15f + high);
                this.transform.DOMove(new Vector3(this.transform.position.x, high, this.transform.position.z), 2).OnComplete(() =>
                {
                    // Checked only after the 2 second tween ends, and won once; the level is then
                    // set so high+localhigh equals winValue.
                    if (!bl_Win && high + localhigh > winValue)
                    {
                        bl_Win = true;
                        this.transform.DOMove(new Vector3(this.transform.position.x, winValue - localhigh, this.transform.position.z), 3);
                        Destroy(this);
                        EventManager.Instance.InvokingEvent(EventsType.TARGET_FINISH);
                    }
                });
            }
        }
    }
    public bool bl_Win;
    public void RemoveContactArea(GameObject obj)
    {
        if (bl_Win)
        {
            return;
        }
        if (contactArea.ContainsKey(obj))
        {
            int nameNumber = Int32.Parse(obj.name.Split('_')[0]);
            contactArea.Remove(obj);

            // Uses the same step formula with the already raised high, so adding then removing one
            // object need not return high exactly to its old value.
            if (nameNumber - 15 <= high)
            {
                high -= 1.2f / (15f + high);
                this.transform.DOMove(new Vector3(this.transform.position.x, high, this.transform.position.z), 2);
            }
        }
    }
}
