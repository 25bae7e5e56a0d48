/*
 * Tests of the level result dialog run on the engine harness. The constructor clears the cached
 * diamond and user singletons and records every Unity log message. Each test then either wins a
 * level the way play does (scene load, GameController stars, then GAME_WIN) or opens the dialog
 * directly through DialogUtil with a LevelResultContext. It advances frames and checks the
 * dialog's stars, particles, buttons and gem reward, the running gem total, the active scene and
 * the logged report events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelResultTests : EngineTest
{
    private readonly List<string> log = new List<string>();

    public LevelResultTests()
    {
        // Clearing the static instance fields means the next Instance access does not reuse an
        // object left by a previous test, so gem totals and star records start from nothing.
        SetStatic(typeof(Singleton<DiamondSystemModel>), "instance", null);
        SetStatic(typeof(Singleton<UserBehaviour>), "instance", null);
        // This subscription is removed in Dispose; otherwise the static event would keep adding
        // messages to this instance's list after the test ends.
        Application.logMessageReceived += OnLog;
    }

    public override void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        base.Dispose();
    }

    private void OnLog(string message, string stackTrace, LogType type)
    {
        log.Add(message);
    }

    private static double Gems
    {
        // Running gem total from the diamond model, read after each win to see exactly what was
        // paid.
        get { return Singleton<DiamondSystemModel>.Instance.DiamondSystemdata().DiamondNum; }
    }

    private static LevelResultDialog ShowResult(int lastStarNum, int starNum)
    {
        return (LevelResultDialog)MonoSingleton<DialogUtil>.Instance.ShowDialog("LevelResultDialog", false, false,
            new LevelResultContext { lastStarNum = lastStarNum, starNum = starNum });
    }

    // A level won as the game plays it: its scene's controller, the stars GetStar counts, then a
    // goal's GAME_WIN; returns the result dialog that opened.
    private static LevelResultDialog Win(string scene, int stars)
    {
        SceneManager.LoadScene(scene);
        GameController controller = new GameObject("GameController").AddComponent<GameController>();
        for (int i = 0; i < stars; i++)
        {
            controller.AddStartCount();
        }
        Singleton<EventManager>.Instance.InvokingEvent(EventsType.GAME_WIN);
        // 360 frames lets the win handling open the dialog and run its star and button animations
        // before anything is read.
        Engine.RunFrames(360);
        // Assert.Single also fails if a dialog from an earlier win in the same test is still open.
        return Assert.Single(Object.FindObjectsOfType<LevelResultDialog>());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WinningALevelShowsItsStarsPaysNewOnesOnceAndScalesInTheButtons(bool videoReady)
    {
        Ads.RewardedVideo.SetReadyForTest(videoReady);
        LevelResultDialog dialog = Win("Game2", 2);

        Assert.Equal("Game2", UserBehaviour.Instance.LevelName);
        // Two new stars on a fresh level pay 15, and the total, LevelGem and the "+15" label all
        // have to agree.
        Assert.Equal(15d, Gems);
        Assert.Equal(15, dialog.LevelGem);
        Assert.Equal("+15", dialog.GemReward.GetComponent<Text>().text);
        Assert.Equal(1f, dialog.GemPanel.canvasGroup.alpha);
        for (int i = 0; i < 3; i++)
        {
            bool earned = i < 2;
            // An unearned star is left at a third of full scale and fully transparent, so
            // multiplying by 3 brings it back to one.
            Assert.Equal(Vector3.one, dialog.Stars[i].transform.localScale * (earned ? 1 : 1f / 3));
            Assert.True(dialog.Stars[i].gameObject.activeSelf);
            Assert.Equal(earned ? 1f : 0f, dialog.Stars[i].color.a);
            Assert.Equal(earned, dialog.StarParticle[i].isPlaying);
            Assert.Equal(earned, dialog.StarBlinkParticle[i].isPlaying);
        }
        Assert.Equal(Vector3.one, dialog.ButtonNextLevel.transform.localScale);
        // The video button only grows past 0.9 and gets its PlayButtonAnim when a rewarded video
        // is ready.
        Assert.Equal(videoReady, dialog.ButtonVideo.transform.localScale.x > 0.9f);
        Assert.Equal(videoReady, dialog.ButtonVideo.GetComponent<PlayButtonAnim>().enabled);

        // Replays pay by stars and level: Game2 with 3 stars pays 20 and Game3 with 1 star pays 5,
        // so the total becomes 15 + 20 + 5 = 40.
        Assert.Equal(20, Win("Game2", 3).LevelGem);
        Assert.Equal(5, Win("Game3", 1).LevelGem);
        // One star after a best of three pays nothing: the context carries lastStarNum 3, the
        // reward label stays hidden and the total stays 40.
        dialog = Win("Game2", 1);
        Assert.Equal(3, dialog.DialogContext.lastStarNum);
        Assert.False(dialog.GemReward.gameObject.activeSelf);
        Assert.Equal(40d, Gems);

        // The gems won show once, after the buttons: not yet when the one star has landed (0.4 s).
        dialog = ShowResult(0, 1);
        Engine.RunFrames(40);
        Assert.False(dialog.GemReward.gameObject.activeSelf);
        Engine.RunFrames(20);
        Assert.True(dialog.GemReward.gameObject.activeSelf);
    }

    [Fact]
    public void ALevelMissingFromTheConfigThrows()
    {
        // Level 99 has no config entry, so opening the dialog fails with a null reference instead
        // of showing.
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
        // One frame lets the dialogs come up before Escape is pressed, and a second frame lets the
        // key be handled.
        Engine.RunFrames(1);
        Input.PressKey(KeyCode.Escape);
        Engine.RunFrames(1);

        // With the scratcher showing, Escape leaves the scene and the result dialog in place and
        // reports no event.
        Assert.Equal(scratcherShowing ? "SampleScene" : "LevelListScene", SceneManager.GetActiveScene().name);
        Assert.Equal(!scratcherShowing, log.Contains("ReportEvent: LevelResultDialog, level, Game1"));
        Assert.Equal(scratcherShowing, Object.FindObjectOfType<LevelResultDialog>() != null);
    }
}
