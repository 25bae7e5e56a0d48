/*
 * Outfit with the Close_Sword back item and no neck item.
 */
using UnityEngine;

public class Close_Sword : Cloth
{
    public Close_Sword()
    {
      
        BackDressUp = "Close_Sword";
        NeckDressUp = string.Empty;
    }
}
