/*
 * Holds a skin item's ID, its State, and Get_Time, which SkinItemBase parses as a date.
 */
using UnityEngine;

public class Skin_Item_Data
{
    public int ID { get; set; }
    public int State { get; set; }

    public string Get_Time { get; set; }
}
