using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzResultScratch : EngineTest
{
    private readonly ITestOutputHelper o;
    public ZzResultScratch(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Probe()
    {
        Ads.RewardedVideo.SetReadyForTest(true);
        var m = typeof(LevelResultTests).GetMethod("ShowResult", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        var d = (LevelResultDialog)m.Invoke(null, new object[] { 0, 3 });
        for (int f = 0; f < 40; f++)
        {
            Engine.RunFrames(15);
            o.WriteLine($"{f*0.25f+0.25f:F2} s0={d.Stars[0].transform.localScale.x:F2} s2={d.Stars[2].transform.localScale.x:F2} a2={d.Stars[2].color.a:F2} hl0={d.StarHighlights[0].color.a:F2} vid={d.ButtonVideo.transform.localScale.x:F3} next={d.ButtonNextLevel.transform.localScale.x:F2} gem={d.GemReward.transform.localScale.x:F2} content={d.CanvasGroup.transform.localPosition.x:F1}");
        }
        Ads.RewardedVideo.SetReadyForTest(false);
        var src = Object.FindObjectOfType<AudioSource>();
        o.WriteLine("audio " + (src != null));
    }
}
