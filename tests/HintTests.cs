/*
 * Exercises the hint-recording tools, tutorial guides and hint dialogs against a temporary copy of
 * the game's resources, reading back the JSON that each save writes under Resources/HintConfig.
 * The constructor copies the resources before anything is saved and clears three singletons.
 * Dispose first lets the base restore dataPath and delete the copy, then clears the singletons
 * again so this test's state can't reach the next one. Make, WritePrefab and OnUpdate build
 * configured components, JSON prefab files and next-frame clicks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class HintTests : EngineTest
{
    private readonly string dir;

    public HintTests()
    {
        // Files are written under dataPath/Resources: work on a copy of the game's resources.
        dir = CopyResources();
        ResetSingletons();
    }

    public override void Dispose()
    {
        base.Dispose();
        ResetSingletons();
    }

    /// <summary>
    /// Nulling the static instance fields makes the next Instance read build fresh HintHelper,
    /// UserBehaviour and GameCtrl objects.
    /// </summary>
    private static void ResetSingletons()
    {
        foreach (Type t in new[] { typeof(Singleton<HintHelper>), typeof(Singleton<UserBehaviour>), typeof(Singleton<GameCtrl>) })
        {
            SetStatic(t, "instance", null);
        }
    }

    // Builds the object inactive, sets the serialized fields (name, value pairs), then activates it.
    private static T Make<T>(params object[] fields) where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(c, (string)fields[i], fields[i + 1]);
        }
        go.SetActive(true);
        return c;
    }

    private static Image NewImage(string name)
    {
        return new GameObject(name, typeof(Image)).GetComponent<Image>();
    }

    private HintConfig Config(string scene)
    {
        string file = Path.Combine(dir, "Resources", "HintConfig", scene + ".json");
        // A missing file gives null, which lets a test tell "nothing saved" apart from an empty
        // save.
        return File.Exists(file) ? LitJson.JsonMapper.ToObject<HintConfig>(File.ReadAllText(file)) : null;
    }

    private void WritePrefab(string path, string json)
    {
        // The prefab is written as a JSON .prefab file under the copied Resources, so a prefab
        // load by that path finds it for this test only.
        string file = Path.Combine(dir, "Resources", path + ".prefab");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, json);
    }

    // Runs the action in the next frame's Update, as an event system's click would.
    private class OnUpdate : MonoBehaviour
    {
        public Action Act;

        private void Update()
        {
            Act?.Invoke();
            // Act is cleared after it runs, so the action fires in exactly one frame.
            Act = null;
        }
    }

    [Fact]
    public void HintModeSavesStepsThenPausesAndASceneLoadClearsThem()
    {
        SceneManager.LoadScene("Game3");
        HintHelper helper = Singleton<HintHelper>.Instance;
        helper.IsHintMode = true;
        helper.HintPainter.AddStep(new List<Vector3> { new Vector3(1, 2, 0), new Vector3(3, 4, 0) });
        helper.HintPainter.AddStep(new List<Vector3> { new Vector3(5, 6, 0) });
        // In hint mode the two steps become two hint lines in Game3.json, with 2 and 1 points, and
        // each point keeps its coordinates.
        helper.HintPainter.SaveSteps();
        Assert.Equal(new[] { 2, 1 }, Config("Game3").HintLines.Select(l => l.Points.Count));
        Assert.Equal(4f, Config("Game3").HintLines[0].Points[1].y);

        new GameObject("Debug").AddComponent<HintStepTimeDebug>();
        helper.HintTimer._stopWatch.Start();
        // The debug component pauses the game on Space, setting timeScale to 0 within that frame.
        Input.PressKey(KeyCode.Space);
        Engine.RunFrames(1);
        Assert.Equal(0f, Time.timeScale);
        // Saving the pause time adds one entry and leaves the saved lines as they were.
        helper.HintTimer.SaveStepTime();
        Assert.Equal(2, Config("Game3").HintLines.Count);
        Assert.Single(Config("Game3").PauseTimes);

        helper.HintTimer._stopWatch.Start();
        // Loading another scene clears the painted steps and stops the running stopwatch.
        SceneManager.LoadScene("Game4");
        Assert.Empty(helper.HintPainter.Steps);
        Assert.False(helper.HintTimer._stopWatch.IsRunning);
    }

    [Fact]
    public void StepsAreNotSavedOutsideHintMode()
    {
        Singleton<HintHelper>.Instance.HintPainter.AddStep(new List<Vector3> { Vector3.one });
        Singleton<HintHelper>.Instance.HintPainter.SaveSteps();
        // Without hint mode nothing is written, not even for the current SampleScene.
        Assert.Null(Config("SampleScene"));
    }

    [Fact]
    public void AFirstPauseAfterASaveStartsThePauseListAgainInSeconds()
    {
        SceneManager.LoadScene("Game5");
        HintHelper helper = Singleton<HintHelper>.Instance;
        helper.IsHintMode = true;
        helper.HintPainter.AddStep(new List<Vector3> { Vector3.one });
        helper.HintPainter.SaveSteps();
        HintTimer timer = helper.HintTimer;
        timer.AddStepTime(new Stopwatch());
        timer.AddStepTime(new Stopwatch());
        timer.SaveStepTime();
        Assert.Equal(2, Config("Game5").PauseTimes.Count);

        Stopwatch watch = Stopwatch.StartNew();
        System.Threading.Thread.Sleep(30);
        // Once the two earlier pauses are saved, the next saved pause replaces the list with a
        // single entry. That entry is the stopwatch's milliseconds times 0.001, in seconds and
        // computed in float, as the expectation mirrors.
        timer.AddStepTime(watch);
        timer.SaveStepTime();
        HintConfig saved = Config("Game5");
        Assert.Equal((double)(watch.ElapsedMilliseconds * 0.001f), saved.PauseTimes.Single(), 6);
        Assert.Single(saved.HintLines);
    }

    [Fact]
    public void PausesOfASceneWithoutAHintFileAreSavedAndASaveWithNothingNewKeepsThem()
    {
        SceneManager.LoadScene("Game6");
        HintTimer timer = Singleton<HintHelper>.Instance.HintTimer;
        timer.AddStepTime(new Stopwatch());
        timer.SaveStepTime();
        // This second save has nothing new, and it must neither clear nor duplicate the one pause
        // already written for this scene, which had no hint file.
        timer.SaveStepTime();

        Assert.Single(Config("Game6").PauseTimes);
    }

    [Fact]
    public void DrawLineHintSavesItsLinesAndShowsAFadingMessage()
    {
        SceneManager.LoadScene("Game7");
        var lines = new List<LineRenderer>();
        for (int i = 0; i < 2; i++)
        {
            LineRenderer line = new GameObject("Line").AddComponent<LineRenderer>();
            line.positionCount = 2 + i;
            // Line i gets i + 2 positions with position 1 at (i, 2, 0), so the second saved line
            // has 3 points and x 1 at index 1.
            line.SetPosition(1, new Vector3(i, 2, 0));
            lines.Add(line);
        }
        var hint = lines[0].gameObject.AddComponent<DrawLineHint>();
        hint.LineList = lines;
        // The message's own Awake must not try to destroy it (the engine refuses, with an error).
        var errors = new List<string>();
        Application.LogCallback onLog = (m, s, t) => { if (t == LogType.Error) errors.Add(m); };
        Application.logMessageReceived += onLog;
        hint.Save();
        Application.logMessageReceived -= onLog;
        Assert.Empty(errors);

        HintConfig saved = Config("Game7");
        Assert.Equal(new[] { 2, 3 }, saved.HintLines.Select(l => l.Points.Count));
        Assert.Equal(1f, saved.HintLines[1].Points[1].x);
        Text message = Object.FindObjectOfType<SceneInformation>().GetComponentInChildren<Text>();
        Assert.Equal("存储完成", message.text);
        Assert.True(message.gameObject.activeInHierarchy);
        // The message fades and is destroyed within 12 frames, 0.2 s.
        Engine.RunFrames(12);
        Assert.False(message);
    }

    [Fact]
    public void PawGuideKeepsOnePanelWithItsHandOnTheSpotShrinksTheMaskAndHidesOnClickIfSet()
    {
        var guide = new GuideLogic();
        var spot = new GameObject("Spot").AddComponent<RectTransform>();
        spot.position = new Vector3(2, 3, 0);
        guide.PawGuide(spot);
        spot.position = new Vector3(-1, 1, 0);
        // The second call reuses the one panel and moves the hand to the new spot. The hand sits
        // at the spot plus (1, -0.5), here (0, 0.5, 0).
        TutorialPanel panel = guide.PawGuide(spot);
        Engine.RunFrames(1);

        Assert.Single(Object.FindObjectsOfType<TutorialPanel>());
        Transform hand = panel.transform.Find("hand"), mask = panel.transform.Find("mask");
        Assert.Equal(new Vector3(0, 0.5f, 0), hand.position);
        // The mask starts enlarged, above 4.5, and shrinks to one within the next 40 frames.
        Assert.True(mask.localScale.x > 4.5f);
        Engine.RunFrames(40);
        Assert.Equal(Vector3.one, mask.localScale);
        Input.PressMouse(0);
        Engine.RunFrames(1);
        // A click leaves the panel alone until OnClickHide is set; after that, the next click
        // destroys it.
        Assert.True(panel);
        panel.OnClickHide = true;
        Input.PressMouse(0);
        Engine.RunFrames(1);
        Assert.False(panel);
    }

    private static DialogContext HintContext(float waitTime)
    {
        // The context class is looked up by name in HintEffectDialog's assembly, and its waitTime
        // field is set by reflection.
        var context = (DialogContext)Activator.CreateInstance(typeof(HintEffectDialog).Assembly.GetType("HintEffectContext"));
        Set(context, "waitTime", waitTime);
        return context;
    }

    [Fact]
    public void HintEffectDialogShowsOneFingerThatHidesItAfterWaitTimeAndNeedsItsContext()
    {
        var dialog = new GameObject("Dialog").AddComponent<HintEffectDialog>();
        // The dialog casts its context to that class, so a plain DialogContext throws
        // InvalidCastException.
        Assert.Throws<InvalidCastException>(() => dialog.Show(new DialogContext()));
        dialog.Show(HintContext(1f));
        Engine.RunFrames(2);
        HintEffect effect = Object.FindObjectsOfType<HintEffect>().Single();
        Assert.Equal(Vector3.one * 0.8f, effect.transform.Find("Hand").localScale);
        // With a 1 s wait the dialog is still showing after 62 frames, and by frame 77 it is gone
        // along with its single hand effect.
        Engine.RunFrames(60);
        Assert.True(dialog.IsShowing);
        Engine.RunFrames(15);
        Assert.False(dialog);
        Assert.False(effect);
    }

    [Fact]
    public void AGuideFadesOutAndGoesOnWakeUp()
    {
        var go = new GameObject("Guide", typeof(Animator), typeof(CanvasGroup), typeof(Guide));
        Engine.RunFrames(1);
        // Waking the game stops the animator at once. The canvas group is mid-fade 15 frames
        // later, and the object is destroyed after 31 frames.
        Reg.EventDispatcher.DispatchEvent(AppEventType.WAKE_UP_GAME);
        Assert.False(go.GetComponent<Animator>().enabled);
        Engine.RunFrames(15);
        Assert.InRange(go.GetComponent<CanvasGroup>().alpha, 0.1f, 0.9f);
        Engine.RunFrames(16);
        Assert.False(go);
    }

    private Image[] Balloons()
    {
        // Level 3 selects the guide prefab Guide_3, written here with just an Image.
        UserBehaviour.Instance.UserData.CurrentLevel = 3;
        WritePrefab("Prefabs/Guides/DrawLineGuides/Guide_3", "{\"name\":\"Guide_3\",\"components\":[{\"type\":\"Image\"}]}");
        Image[] bubbles = Enumerable.Range(0, 3).Select(i => NewImage("Bubble" + i)).ToArray();
        Make<BalloonToolTipsUI>("_sprites", bubbles);
        return bubbles;
    }

    [Fact]
    public void BalloonsShowTheLevelGuideThenCloseAt2Point4Seconds()
    {
        Image[] bubbles = Balloons();
        Engine.RunFrames(1);
        // The guide's image is the last Image under the third bubble. It starts transparent and is
        // opaque white by frame 81. At frame 146, just past 2.4 s, every bubble hides and the
        // image is transparent again.
        Image picture = bubbles[2].GetComponentsInChildren<Image>().Last();
        Assert.Equal(0f, picture.color.a);
        Engine.RunFrames(80);
        Assert.Equal(Color.white, picture.color);
        Assert.True(bubbles.All(b => b.gameObject.activeSelf && b.color == Color.white));
        Engine.RunFrames(65);
        Assert.True(bubbles.All(b => !b.gameObject.activeSelf));
        Assert.Equal(0f, picture.color.a);
    }

    [Fact]
    public void GameWinClosesTheBalloonsOnlyOnceFullyShown()
    {
        Image[] bubbles = Balloons();
        Engine.RunFrames(30);
        // At 30 frames the balloons are still appearing, so GAME_WIN is ignored. After 80 frames
        // they are fully shown, and the event closes them.
        Singleton<EventManager>.Instance.InvokingEvent(EventsType.GAME_WIN);
        Assert.True(bubbles[0].gameObject.activeSelf);
        Engine.RunFrames(50);
        Singleton<EventManager>.Instance.InvokingEvent(EventsType.GAME_WIN);
        Assert.False(bubbles[0].gameObject.activeSelf);
    }

    [Fact]
    public void StyleGuideLogicLoopsItsDemoAndWakesTheGameAfterTimeLang()
    {
        SceneManager.LoadScene("Game3");
        WritePrefab("Prefabs/Guides/GuideShapeRoot/ShapeRoot_3", "{\"name\":\"ShapeRoot_3\",\"children\":[{\"name\":\"GuideShape\",\"active\":false}]}");
        WritePrefab("Prefabs/Guides/DrawLineGuides/Guide_3", "{\"name\":\"Guide_3\",\"active\":false}");
        int wakes = 0, draws = 0;
        AppEventListener<AppEvent> onWake = e => wakes++;
        // This listener is removed once its count is checked, so later wake-ups in the loop leave
        // wakes alone.
        Reg.EventDispatcher.AddEventListener(AppEventType.WAKE_UP_GAME, onWake);
        Singleton<EventManager>.Instance.AddListenEvent(EventsType.FIRST_DRAWLINE, () => draws++);
        // With timeLang 1 the demo spawns ShapeRoot_3 and Guide_3, with the guide placed under the
        // given canvas; no wake-up has happened by frame 59.
        Make<StyleGuideLogic>("timeLang", 1f, "canvas", new GameObject("Canvas").AddComponent<Canvas>());
        Engine.RunFrames(59);
        GameObject shape = GameObject.Find("ShapeRoot_3(Clone)"), hint = GameObject.Find("Guide_3(Clone)");
        Assert.Equal("Canvas", hint.transform.parent.name);
        Assert.Equal(0, wakes);
        // By frame 61 the game has been woken, the guide shape shown and the drawn guide hidden,
        // and FIRST_DRAWLINE has fired once per wake.
        Engine.RunFrames(2);
        Reg.EventDispatcher.RemoveEventListener(AppEventType.WAKE_UP_GAME, onWake);
        Assert.True(shape.transform.Find("GuideShape").gameObject.activeSelf);
        Assert.False(hint.activeSelf);
        Assert.True(wakes > 0 && wakes == draws);
        // 242 more frames end the loop: the first clones are destroyed, and fresh ones stand in
        // their starting states.
        Engine.RunFrames(242);
        Assert.False(shape || hint);
        Assert.False(GameObject.Find("ShapeRoot_3(Clone)").transform.Find("GuideShape").gameObject.activeSelf);
        Assert.True(GameObject.Find("Guide_3(Clone)").activeSelf);
    }

    [Fact]
    public void StyleGuideDialogHidesTheLevelAndItsCloseRetriesIt()
    {
        SceneManager.LoadScene("Game3");
        var ctrl = new GameObject("GameController", typeof(GameController));
        var hud = new GameObject("HUD");
        hud.transform.SetParent(ctrl.transform);
        var hudButton = new GameObject("Pause", typeof(Button));
        hudButton.transform.SetParent(hud.transform);
        var shape = new GameObject("Shapes") { tag = "ShapeRoot" };
        var panel = new GameObject("Tutorial");
        panel.SetActive(false);
        var close = new GameObject("Close", typeof(Button)).GetComponent<Button>();
        // Showing the tutorial hides the HUD buttons, the ShapeRoot-tagged object and the
        // GameController, shows the panel, and sets IsHasStyleGuide.
        Make<StyleGuideDialog>("_tutePanel", panel, "_buttonClose", close, "Main_bg", NewImage("Bg"));
        Engine.RunFrames(1);

        Assert.False(hudButton.activeSelf || shape.activeSelf || ctrl.activeSelf);
        Assert.True(panel.activeSelf);
        Assert.True(Singleton<GameCtrl>.Instance.IsHasStyleGuide);

        Singleton<HintHelper>.Instance.HintPainter.AddStep(new List<Vector3>());
        bool restored = false;
        // The close button is clicked from Update, as an event system would do it. restored
        // therefore captures whether the controller was shown again inside that click, before the
        // scene reload destroys it.
        new GameObject("Clicker").AddComponent<OnUpdate>().Act = () =>
        {
            close.onClick.Invoke();
            restored = ctrl.activeSelf;
        };
        Engine.RunFrames(1);
        Assert.True(restored);
        Assert.False(Singleton<GameCtrl>.Instance.IsHasStyleGuide);
        // The level has been reloaded: the old controller is gone, Game3 is active again, the flag
        // is cleared and the painted steps are empty.
        Assert.False(ctrl);
        Assert.Equal("Game3", SceneManager.GetActiveScene().name);
        Assert.Empty(Singleton<HintHelper>.Instance.HintPainter.Steps);
    }
}
