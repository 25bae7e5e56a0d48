/*
 * Base type whose virtual Final does nothing unless a subclass overrides it.
 */
using UnityEngine;


public class FinalBase 
{
    public virtual void Final()
    {
        
    }
}
