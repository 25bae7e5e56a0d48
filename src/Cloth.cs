/*
 * Base outfit: back and neck item names, plus default rotations that subclasses may override.
 */
using UnityEngine;

public class Cloth
{
   
    public string BackDressUp;
    public string NeckDressUp;
    public float BackRotate = -174.361f;
    public float NeckRotate = -149.23f;
    
}
