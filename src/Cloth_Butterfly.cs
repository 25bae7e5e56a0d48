/*
 * Outfit with the Cloth_Butterfly back item and an empty neck slot.
 */
using UnityEngine;

public class Cloth_Butterfly : Cloth
{
    public Cloth_Butterfly()
    {
        BackDressUp = "Cloth_Butterfly";
        NeckDressUp = string.Empty;
    }
}
