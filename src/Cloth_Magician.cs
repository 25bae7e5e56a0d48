/*
 * Outfit with the Cloth_Magician neck item and an empty back slot.
 */
using UnityEngine;

public class Cloth_Magician : Cloth
{
    public Cloth_Magician()
    {
      
        BackDressUp = string.Empty;
        NeckDressUp = "Cloth_Magician";
    }
}
