/*
 * Outfit with the Cloth_Pirate neck item and an empty back slot.
 */
using UnityEngine;

public class Cloth_Pirate : Cloth
{
    public Cloth_Pirate()
    {
      
        BackDressUp = string.Empty;
        NeckDressUp = "Cloth_Pirate";
    }
}
