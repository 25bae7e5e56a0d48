/*
 * Exposes one shared instance whose Setup and OnDestroy methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class VideoController
{
    public static VideoController Instance { get; private set; } = new VideoController();

    public void Setup()
    {
    }

    void OnDestroy()
    {
    }    
}
