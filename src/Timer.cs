using System;
using System.Collections;
using UnityEngine;

public static class Timer
{
    /// <summary>
    /// Runs the action once after delay seconds of game time, as a coroutine of the owner, so it
    /// does not run once the owner is destroyed.
    /// </summary>
    public static void Schedule(float delay, Action action, MonoBehaviour owner)
    {
        owner.StartCoroutine(Run(delay, action, owner));
    }

    private static IEnumerator Run(float delay, Action action, MonoBehaviour owner)
    {
        yield return new WaitForSeconds(delay);
        if (owner)
        {
            action();
        }
    }
}
