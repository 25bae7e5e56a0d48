using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelResultTests : EngineTest
{
    private readonly List<string> log = new List<string>();

    public LevelResultTests()
    {
        typeof(Singleton<DiamondSystemModel>).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(Singleton<UserBehaviour>).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Application.logMessageReceived += OnLog;
    }

    public override void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Ads.RewardedVideo.SetReadyForTest(false);
        base.Dispose();
    }

    private void OnLog(string message, string stackTrace, LogType type)
    {
        log.Add(message);
    }

    private static double Gems
    {
        get { return Singleton<DiamondSystemModel>.Instance.DiamondSystemdata().DiamondNum; }
    }

    private static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    private static T[] Row<T>(GameObject parent, string name) where T : Component
    {
        return new[] { Child<T>(parent, name + 1), Child<T>(parent, name + 2), Child<T>(parent, name + 3) };
    }

    // The dialog as its prefab holds it: three stars with their highlights and particles, the gem
    // panel and reward, and both buttons scaled to zero until they scale in.
    private static LevelResultDialog BuildDialog()
    {
        var root = new GameObject("LevelResultDialog");
        root.SetActive(false);
        root.AddComponent<Canvas>();
        var dialog = root.AddComponent<LevelResultDialog>();
        dialog.CanvasGroup = Child<CanvasGroup>(root, "Content");
        dialog.Stars = Row<Image>(root, "Star");
        dialog.StarHighlights = Row<Image>(root, "Highlight");
        dialog.StarParticle = Row<ParticleSystem>(root, "Particle");
        dialog.StarBlinkParticle = Row<ParticleSystem>(root, "Blink");
        dialog.GemPanel = Child<GemPanel>(root, "GemPanel");
        dialog.GemPanel.canvasGroup = dialog.GemPanel.gameObject.AddComponent<CanvasGroup>();
        dialog.GemPanel.canvasGroup.alpha = 0;
        dialog.GemReward = Child<GemReward>(root, "GemReward");
        typeof(GemReward).GetField("_text", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(dialog.GemReward, dialog.GemReward.gameObject.AddComponent<Text>());
        dialog.GemReward.gameObject.SetActive(false);
        dialog.ButtonVideo = Child<Button>(root, "ButtonVideo");
        dialog.ButtonVideo.gameObject.AddComponent<PlayButtonAnim>().enabled = false;
        dialog.ButtonVideo.transform.localScale = Vector3.zero;
        dialog.ButtonNextLevel = Child<Button>(root, "ButtonNextLevel");
        dialog.ButtonNextLevel.transform.localScale = Vector3.zero;
        return dialog;
    }

    private static LevelResultDialog ShowResult(int lastStarNum, int starNum)
    {
        LevelResultDialog dialog = BuildDialog();
        dialog.Show(new LevelResultContext { lastStarNum = lastStarNum, starNum = starNum });
        return dialog;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheResultPaysNewStarsAnimatesThemAndScalesInTheButtons(bool videoReady)
    {
        Ads.RewardedVideo.SetReadyForTest(videoReady);
        LevelResultDialog dialog = ShowResult(0, 2);
        Engine.RunFrames(360);

        Assert.Equal(15d, Gems);
        Assert.Equal(15, dialog.LevelGem);
        Assert.Equal("+15", dialog.GemReward.GetComponent<Text>().text);
        Assert.Equal(1f, dialog.GemPanel.canvasGroup.alpha);
        for (int i = 0; i < 3; i++)
        {
            bool earned = i < 2;
            Assert.Equal(Vector3.one, dialog.Stars[i].transform.localScale * (earned ? 1 : 1f / 3));
            Assert.True(dialog.Stars[i].gameObject.activeSelf);
            Assert.Equal(earned ? 1f : 0f, dialog.Stars[i].color.a);
            Assert.Equal(earned, dialog.StarParticle[i].isPlaying);
            Assert.Equal(earned, dialog.StarBlinkParticle[i].isPlaying);
        }
        Assert.Equal(Vector3.one, dialog.ButtonNextLevel.transform.localScale);
        Assert.Equal(videoReady, dialog.ButtonVideo.transform.localScale.x > 0.9f);
        Assert.Equal(videoReady, dialog.ButtonVideo.GetComponent<PlayButtonAnim>().enabled);
    }

    [Theory]
    [InlineData(1, 3, 30)]
    [InlineData(3, 3, 0)]
    public void OnlyNewStarsPayAndOnlyOnce(int lastStarNum, int starNum, double gems)
    {
        LevelResultDialog dialog = ShowResult(lastStarNum, starNum);
        Engine.RunFrames(360);

        Assert.Equal(gems, Gems);
        Assert.Equal(gems > 0, dialog.GemReward.gameObject.activeSelf);
    }

    [Fact]
    public void ALevelMissingFromTheConfigThrows()
    {
        Singleton<UserBehaviour>.Instance.UserData.CurrentLevel = 99;

        Assert.Throws<System.NullReferenceException>(() => ShowResult(0, 1));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EscapeGoesToTheLevelListUnlessTheScratcherShows(bool scratcherShowing)
    {
        ShowResult(3, 3);
        if (scratcherShowing)
        {
            var scratcher = new GameObject("ScratcherCardDialog").AddComponent<BaseDialog>();
            scratcher.Show(null);
        }
        Engine.RunFrames(1);
        Input.PressKey(KeyCode.Escape);
        Engine.RunFrames(1);

        Assert.Equal(scratcherShowing ? "SampleScene" : "LevelListScene", SceneManager.GetActiveScene().name);
        Assert.Equal(!scratcherShowing, log.Contains("ReportEvent: LevelResultDialog, level, Game1"));
        Assert.Equal(scratcherShowing, Object.FindObjectOfType<LevelResultDialog>() != null);
    }
}
