/*
 * Declares an empty component marked to run in edit mode, defining no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoTillingMaterial : MonoBehaviour
{
   
} 
