/*
 * Holds one tutorial panel at a time: PawGuide destroys any earlier panel, then loads a new one
 * with a transparent mask and its hand on the given transform; UnSpawnPaw removes it.
 */
using static Reg;
using Spine.Unity;
using UnityEngine;

public class GuideLogic
{
    private TutorialPanel tutor;

    public TutorialPanel PawGuide(RectTransform trans)
    {
        if (tutor)
            GameObject.Destroy(tutor.gameObject);

        tutor = GameObject.Instantiate(Resources.Load<TutorialPanel>("Prefabs/CatHome/TutorialPanel"));
        tutor.SetMaskAlpha(0);
        tutor.SetClickHand(trans.position, Space.Self);
        return tutor;
    }

    public void UnSpawnPaw()
    {
        if (tutor)
            GameObject.Destroy(tutor.gameObject);
    }
}
