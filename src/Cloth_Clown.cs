/*
 * Neck-slot Cloth_Clown outfit that overrides the neck rotation to -101.23.
 */
using UnityEngine;

public class Cloth_Clown:Cloth
{
    public Cloth_Clown()
    {
        BackDressUp = string.Empty;
        NeckDressUp = "Cloth_Clown";
        NeckRotate = -101.23f;
    }
}
