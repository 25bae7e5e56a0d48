/*
 * Declares an empty component that derives from MonoBase and adds no members.
 */
using UnityEngine;

public class AutoCheckHint : MonoBase 
{

    
}
