/*
 * Plain holder that pairs a 2D rigidbody with its polygon collider.
 */
using UnityEngine;

public class TempObj {
    public Rigidbody2D Rig;
    public PolygonCollider2D Col;
}
