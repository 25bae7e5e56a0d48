/*
 * Outfit with the Cloth_Shark back item and an empty neck slot.
 */
using UnityEngine;

public class Cloth_Shark : Cloth
{
    public Cloth_Shark()
    {
      
        BackDressUp = "Cloth_Shark";
        NeckDressUp = string.Empty;
    }
}
