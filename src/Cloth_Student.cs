/*
 * Outfit with the Cloth_Student neck item and an empty back slot.
 */
using UnityEngine;

public class Cloth_Student : Cloth
{
    public Cloth_Student()
    {
      
        BackDressUp = string.Empty;
        NeckDressUp = "Cloth_Student";
    }
}
