/*
 * Each Space press stops the shared timer's stopwatch and records its reading as one pause step.
 */
using UnityEngine;

public class HintStepTimeDebug: MonoBase
{

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            HintTimer hintTimer = Singleton<HintHelper>.Instance.HintTimer;
            Singleton<HintHelper>.Instance.HintTimer.AddStepTime(hintTimer._stopWatch);
        }
    }
}
