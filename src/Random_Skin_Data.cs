/*
 * Data holder for one skin entry: its ID, price and asset name.
 */
using UnityEngine;

public class Random_Skin_Data
{
    public int ID { get; set; }
    public double price { get; set; }
    public string Asset_Name { get; set; }
}
