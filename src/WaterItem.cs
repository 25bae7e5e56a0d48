/*
 * Tracks one object's submerged mass and whether that mass is counted.
 */
using UnityEngine;

public class WaterItem
{
    // 水中质量
    public float inWaterMass;
    //是否浸泡在水里
    public bool isFlood;
}
