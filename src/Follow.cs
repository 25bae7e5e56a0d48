/*
 * Moves this object to the target's position plus offset after each update, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    void LateUpdate()
    {
        if (target)
            transform.position = target.position + offset;
    }
}
