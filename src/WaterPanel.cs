/*
 * Puts this mesh on the Character sorting layer, order 100.
 */
using UnityEngine;

public class WaterPanel : MonoBehaviour
{
    void Awake()
    {
        MeshRenderer r = GetComponent<MeshRenderer>();
        r.sortingLayerName = "Character";
        r.sortingOrder = 100;
    }
}
