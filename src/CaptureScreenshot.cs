/*
 * Holds an inspector-set ID range and a static running flag, nothing more.
 */
using UnityEngine;

public class CaptureScreenshot : MonoBehaviour
{
    [SerializeField] private int startID;
    [SerializeField] private int endID;
    public static bool isRunning = false;
}
