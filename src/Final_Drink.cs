/*
 * Subclass of FinalBase that adds nothing, so Final stays the empty base method.
 */
using UnityEngine;

public class Final_Drink : FinalBase
{
}
