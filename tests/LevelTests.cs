using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level mechanics (J10..J15), each in a small level built as its scene holds it.
/// </summary>
public class LevelTests : EngineTest
{
    private readonly List<EventsType> raised = new List<EventsType>();

    public LevelTests()
    {
        foreach (Type t in new[] { typeof(Singleton<EventManager>), typeof(Singleton<SaveDateCtrl>), typeof(Singleton<SkinSystemModel>) })
        {
            t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        foreach (EventsType e in Enum.GetValues(typeof(EventsType)))
        {
            EventManager.Instance.AddListenEvent(e, () => raised.Add(e));
        }
        Physics2D.gravity = Vector2.zero;
    }

    private int Count(EventsType e) => raised.Count(r => r == e);

    /// <summary>An inactive object (at pos, under parent) with the components; On activates them.</summary>
    private static GameObject Obj(string name, Vector3 pos, Transform parent = null, params Type[] types)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        foreach (Type t in types)
        {
            go.AddComponent(t);
        }
        return go;
    }

    /// <summary>Sets serialized fields, private ones included, by name/value pairs.</summary>
    private static T Set<T>(T target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            Type t = target.GetType();
            while (t.GetField((string)pairs[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) == null)
            {
                t = t.BaseType;
            }
            t.GetField((string)pairs[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, pairs[i + 1]);
        }
        return target;
    }

    private static void On(params GameObject[] objects)
    {
        Array.ForEach(objects, o => o.SetActive(true));
    }

    private static GameObject Body(string name, Vector3 pos, params Type[] types)
    {
        var go = Obj(name, pos, null, new[] { typeof(Rigidbody2D), typeof(BoxCollider2D) }.Concat(types).ToArray());
        On(go);
        return go;
    }

    private static GameObject Drop(string name)
    {
        return Obj(name, Vector3.zero, null, typeof(Rigidbody2D));
    }

    private static GameObject MainCamera()
    {
        var cam = Obj("Camera", new Vector3(0, 0, -10), null, typeof(Camera));
        cam.tag = "MainCamera";
        On(cam);
        return cam;
    }

    // J10
    [Fact]
    public void FaucetPoursItsYieldEveryThirdDropBigAndStops()
    {
        var faucet = Obj("Faucet", Vector3.zero, null, typeof(Faucet));
        Set(faucet.GetComponent<Faucet>(), "waterYield", 5, "initSpeed", 1f, "bl_play", true, "smallWater", Drop("S"),
            "bigWater", Drop("B"), "initWaterPoint", Obj("Point", new Vector3(0, -1), faucet.transform));
        On(faucet);

        Engine.RunFrames(120);

        var drops = Enumerable.Range(1, faucet.transform.childCount - 1).Select(i => faucet.transform.GetChild(i).name[0]);
        Assert.Equal("SSBSS", string.Concat(drops));
    }

    private static void Click(Vector3 screen)
    {
        Input.mousePosition = screen;
        Input.PressMouse(0);
        Engine.RunFrames(1);
        Input.ReleaseMouse(0);
    }

    [Fact]
    public void PipeSwitchClickStartsAndASecondClickStopsThePipe()
    {
        MainCamera();
        var pipe = Obj("WaterPipe", new Vector3(3, 3), null, typeof(WaterPipe));
        var faucets = new[] { "PipeHor", "PipeVer" }.Select(n =>
        {
            var part = Obj(n, new Vector3(3, 3), pipe.transform, typeof(WaterPipe_faucet));
            return Set(part.GetComponent<WaterPipe_faucet>(), "waterYield", 100, "initSpeed", 1f, "smallWater", Drop("S"),
                "bigWater", Drop("B"), "initWaterPoint", Obj("Point", new Vector3(3, 2), part.transform));
        }).ToArray();
        Set(pipe.GetComponent<WaterPipe>(), "PipeHor", faucets[0].gameObject, "PipeVer", faucets[1].gameObject,
            "waterPipe_hor", faucets[0], "waterPipe_ver", faucets[1]);
        var onOff = Obj("Switch", Vector3.zero, null, typeof(WaterPipe_OnOff), typeof(BoxCollider2D));
        Set(onOff.GetComponent<WaterPipe_OnOff>(), "_waterPipe", pipe.GetComponent<WaterPipe>());
        On(pipe, onOff);
        Func<int> drops = () => faucets[0].transform.childCount - 1;

        Engine.RunFrames(30);
        Assert.Equal(0, drops());
        Click(new Vector3(540, 960));
        Engine.RunFrames(29);
        Assert.Equal(5, drops());
        Assert.False(faucets[1].gameObject.activeSelf);
        Click(new Vector3(540, 960));
        Engine.RunFrames(60);
        Assert.Equal(5, drops());
    }

    [Fact]
    public void WaterManagerRisesWithNamedPartsAndFinishesOncePastWinValue()
    {
        var water = Obj("Water", Vector3.zero, null, typeof(WaterManager));
        Set(water.GetComponent<WaterManager>(), "winValue", 5.1f);
        On(water);

        WaterManager.Instance.AddContactArea(new GameObject("1_a"));
        Engine.RunFrames(30);
        Assert.Equal(1.2f / 15, WaterManager.Instance.high, 4);
        WaterManager.Instance.AddContactArea(new GameObject("2_b"));
        Engine.RunFrames(80);
        Assert.Equal(0, Count(EventsType.TARGET_FINISH));
        Engine.RunFrames(300);

        Assert.Equal(1, Count(EventsType.TARGET_FINISH));
        Assert.Equal(0.1f, water.transform.position.y, 3);
    }

    [Fact]
    public void WaterLevelRisesByTheMassOfABodyInItsTrigger()
    {
        var tank = Obj("Tank", Vector3.zero);
        var mass = Obj("Mass", Vector3.zero, tank.transform, typeof(Rigidbody2D), typeof(PolygonCollider2D));
        var square = new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(-1, 1) };
        mass.GetComponent<PolygonCollider2D>().points = square;
        mass.GetComponent<Rigidbody2D>().useAutoMass = true;
        mass.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        var logic = Obj("Water", Vector3.zero, tank.transform, typeof(WaterLogic));
        Set(logic.GetComponent<WaterLogic>(), "massTatget", mass, "targetHeight_obj", Obj("Target", new Vector3(0, 1.4f)).transform);
        On(tank, mass, logic);

        Engine.RunFrames(60);
        Assert.Equal(1f, tank.transform.localScale.y);
        Body("Line", new Vector3(0, 0.5f)).tag = "Line";
        Engine.RunFrames(600);

        Assert.InRange(tank.transform.localScale.y, 1.2f, 1.25f);
        Assert.Equal(1, Count(EventsType.TARGET_FINISH));
    }

    // J11
    private static RotationAxis Axle(Vector3 pos, float force, int dir)
    {
        var axle = Obj("Axle", pos, null, typeof(Rigidbody2D), typeof(RotationAxis));
        Set(axle.GetComponent<RotationAxis>(), "force", force, "dir", dir);
        var blade = Obj("Blade", pos, axle.transform, typeof(Rigidbody2D), typeof(BoxCollider2D));
        blade.GetComponent<BoxCollider2D>().size = new Vector2(2, 0.5f);
        On(blade, axle);
        return axle.GetComponent<RotationAxis>();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SwitchSetsEveryHazardAndATriggerEntryFlipsThem(bool startOff)
    {
        var button = Obj("Button", new Vector3(0, -20), null, typeof(Rigidbody2D), typeof(SpriteRenderer));
        button.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        var sprites = new[] { Resources.Load<Sprite>("Sprites/Tutorial/hand"), Resources.Load<Sprite>("Sprites/Tutorial/halo") };
        var onOff = Obj("OnOff", Vector3.zero, null, typeof(Electric_OnOff), typeof(BoxCollider2D));
        onOff.GetComponent<BoxCollider2D>().isTrigger = true;
        Set(onOff.GetComponent<Electric_OnOff>(), "OnOffBtn", button, "bl_isTrigger", startOff, "buttonSprites", sprites);
        var fan = Obj("Fan", new Vector3(10, 0), null, typeof(RotateAnimation));
        Set(fan.GetComponent<RotateAnimation>(), "speed", 90f);
        On(button, onOff, fan);
        var presser = Body("Box", new Vector3(0, 5));
        var axle = Axle(new Vector3(-10, 0), 30, 1);

        Engine.RunFrames(30);
        Assert.Equal(sprites[startOff ? 1 : 0], button.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(startOff ? 0f : 45f, fan.transform.eulerAngles.z, 1);
        Assert.Equal(startOff ? 0f : -90f, axle.GetComponent<Rigidbody2D>().angularVelocity);
        presser.transform.position = Vector3.zero;
        Engine.RunFrames(30);

        Assert.Equal(startOff, fan.GetComponent<RotateAnimation>().isOn);
        Assert.Equal(startOff ? -90f : 0f, axle.GetComponent<Rigidbody2D>().angularVelocity);
    }

    [Theory]
    [InlineData(RigidbodyType2D.Static, false, true)]
    [InlineData(RigidbodyType2D.Static, true, false)]
    [InlineData(RigidbodyType2D.Dynamic, false, false)]
    public void AxleBindsItsChildSpinsAndOnlyAStaticSolidBodyPausesIt(RigidbodyType2D type, bool trigger, bool pauses)
    {
        var axle = Axle(Vector3.zero, 20, -1);
        Engine.RunFrames(10);
        Transform blade = axle.transform.GetChild(0);
        Assert.Null(blade.GetComponent<Rigidbody2D>());
        Assert.True(blade.Find("ElectricTrigger").GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(60f, axle.GetComponent<Rigidbody2D>().angularVelocity);

        var wall = Obj("Wall", new Vector3(0, 0.2f), null, typeof(Rigidbody2D), typeof(BoxCollider2D));
        wall.GetComponent<Rigidbody2D>().bodyType = type;
        wall.GetComponent<BoxCollider2D>().isTrigger = trigger;
        On(wall);
        Engine.RunFrames(5);
        Assert.Equal(pauses ? 0f : 60f, axle.GetComponent<Rigidbody2D>().angularVelocity);
        wall.transform.position = new Vector3(0, 20);
        Engine.RunFrames(5);
        Assert.Equal(60f, axle.GetComponent<Rigidbody2D>().angularVelocity);
    }

    // J12
    [Theory]
    [InlineData(typeof(Scorpion))]
    [InlineData(typeof(Vulture))]
    public void CreatureMovedPastItsDistanceWinsOnceAndTheCatSmiles(Type creature)
    {
        var panel = Obj("CatPanel", Vector3.zero, null, typeof(Image), typeof(DogGame_CatPanel));
        var smile = Resources.Load<Sprite>("Sprites/Tutorial/hand");
        Set(panel.GetComponent<DogGame_CatPanel>(), "_cat", panel.GetComponent<Image>(), "_smile", smile);
        var pet = Obj("Pet", new Vector3(2, 2), null, typeof(Animator), typeof(ParticleSystem), creature);
        Set(pet.GetComponent(creature), "distance", 1f);
        if (creature == typeof(Vulture))
        {
            Set(pet.GetComponent(creature), "_particleSystem", pet.GetComponent<ParticleSystem>());
        }
        On(panel, pet);

        Engine.RunFrames(10);
        pet.transform.position = new Vector3(2.9f, 2);
        Engine.RunFrames(10);
        Assert.Equal(0, Count(EventsType.GAME_WIN));
        pet.transform.position = new Vector3(3.1f, 2);
        Engine.RunFrames(10);
        pet.transform.position = new Vector3(5, 2);
        Engine.RunFrames(10);

        Assert.Equal(1, Count(EventsType.GAME_WIN));
        Assert.Equal(1, pet.GetComponent<Animator>().GetInteger("Animations"));
        Assert.Same(smile, panel.GetComponent<Image>().sprite);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BeehiveWinsAfterWaitTimeUnlessABeeRetriesTheLevel(bool beeComes)
    {
        var hive = Obj("Cat", Vector3.zero, null, typeof(Cat_Beehive), typeof(BoxCollider2D));
        Set(hive.GetComponent<Cat_Beehive>(), "waitTime", 2f);
        hive.GetComponent<BoxCollider2D>().isTrigger = true;
        On(hive);
        Engine.RunFrames(5);

        EventManager.Instance.InvokingEvent(EventsType.BEE_START);
        Engine.RunFrames(30);
        Body("Bee", beeComes ? Vector3.zero : new Vector3(0, 5)).tag = "Bee";
        Engine.RunFrames(80);
        Assert.Equal(beeComes, hive == null);
        Assert.Equal(0, Count(EventsType.GAME_WIN));
        Engine.RunFrames(20);

        Assert.Equal(beeComes ? 0 : 1, Count(EventsType.GAME_WIN));
    }

    [Fact]
    public void FirstCatStartsItsAnimationWhenTheLidLeaves()
    {
        var cat = Obj("Cat", Vector3.zero, null, typeof(Animator), typeof(FirstGameCat), typeof(BoxCollider2D));
        cat.GetComponent<BoxCollider2D>().isTrigger = true;
        var lid = Body("Lid", Vector3.zero);
        var other = Body("Other", Vector3.zero);
        Set(cat.GetComponent<FirstGameCat>(), "lid", lid);
        On(cat);
        Engine.RunFrames(5);

        other.transform.position = new Vector3(0, 5);
        Engine.RunFrames(5);
        Assert.False(cat.GetComponent<Animator>().enabled);
        lid.transform.position = new Vector3(0, 5);
        Engine.RunFrames(5);

        Assert.True(cat.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void StarCountsOnceAndGoesAway()
    {
        new GameObject("Game").AddComponent<GameController>();
        var star = Obj("Star", Vector3.zero, null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(GetStar));
        star.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        star.GetComponent<CircleCollider2D>().isTrigger = true;
        On(star);
        Body("Box", Vector3.zero);
        Engine.RunFrames(5);
        Assert.Equal(0, GameController.Instance.StarCount);

        Body("Ball", Vector3.zero, typeof(CanTriggerStar));
        Engine.RunFrames(5);
        Body("Ball2", Vector3.zero, typeof(CanTriggerStar));
        Engine.RunFrames(40);

        Assert.Equal(1, GameController.Instance.StarCount);
        Assert.True(star == null);
    }

    // J13
    [Fact]
    public void TranslatorsTurnAtTheirLimitsAndRopeHeadsFollow()
    {
        var bodies = new[] { typeof(HorizontalTranslate), typeof(VerticalTranslate), typeof(HorizontalRelativeTranslate), typeof(VerticalRelativeIntervalTranslate) }
            .Select((t, i) =>
            {
                var go = Obj(t.Name, new Vector3(3 * i, 3 * i), null, typeof(Rigidbody2D), t);
                go.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                return go;
            }).ToArray();
        Set(bodies[0].GetComponent<HorizontalTranslate>(), "min", -1f, "max", 1f);
        Set(bodies[1].GetComponent<VerticalTranslate>(), "min", 2f, "max", 4f);
        Set(bodies[2].GetComponent<HorizontalRelativeTranslate>(), "min", -2f, "max", 1f);
        Set(bodies[3].GetComponent<VerticalRelativeIntervalTranslate>(), "distance", 2f, "timeInterval", 0.5f);
        MainCamera();
        var rope = Obj("Rope", Vector3.zero, null, typeof(Rope), typeof(DragRopeWithMouse));
        var swing = Obj("Swing", Vector3.zero, null, typeof(Rope), typeof(RopeSlefMovementControl));
        On(Obj("Segment", Vector3.zero, rope.transform, typeof(Rigidbody2D)), Obj("Segment", Vector3.zero, swing.transform, typeof(Rigidbody2D)), rope, swing);
        On(bodies);
        Input.mousePosition = new Vector3(810, 960);
        var seen = bodies.Select(o => new List<float>()).ToArray();

        for (int f = 0; f < 300; f++)
        {
            Engine.RunFrames(1);
            for (int i = 0; i < 4; i++)
            {
                seen[i].Add(i % 2 == 0 ? bodies[i].transform.position.x : bodies[i].transform.position.y);
            }
        }

        var limits = new[] { (-1f, 1f), (2f, 4f), (4f, 7f), (9f, 11f) };
        for (int i = 0; i < 4; i++)
        {
            Assert.InRange(seen[i].Min(), limits[i].Item1 - 0.1f, limits[i].Item1);
            Assert.InRange(seen[i].Max(), limits[i].Item2, limits[i].Item2 + 0.1f);
        }
        Assert.Equal(9f, seen[3][25]);
        Assert.Equal(new Vector3(1.40625f, 0), rope.transform.GetChild(0).position);
        Assert.Equal(2 * Mathf.Sin(5), swing.transform.GetChild(0).GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void PortalSendsAPlayerThroughToTheOtherKeepingItsVelocity()
    {
        var a = Obj("PortalA", Vector3.zero, null, typeof(CircleCollider2D), typeof(Portal));
        var b = Obj("PortalB", new Vector3(10, 0), null, typeof(CircleCollider2D), typeof(Portal));
        Set(a.GetComponent<Portal>(), "otherPortal", b.GetComponent<Portal>());
        Set(b.GetComponent<Portal>(), "otherPortal", a.GetComponent<Portal>());
        a.GetComponent<CircleCollider2D>().isTrigger = b.GetComponent<CircleCollider2D>().isTrigger = true;
        On(a, b);
        var player = Body("Ball", new Vector3(-3, 0));
        player.tag = "Player";
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 1);

        Engine.RunFrames(180);

        Assert.Equal(new Vector2(3, 1), player.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(Vector3.one, player.transform.localScale);
        Assert.InRange(player.transform.position.x, 11, 13);
        Assert.InRange(player.transform.position.y, 0.3f, 1);
    }

    // J14
    public override void Dispose()
    {
        Screen.SetResolution(1080, 1920, false);
        base.Dispose();
    }

    [Theory]
    [InlineData(1080, 1920, 9.6f, 9.6f, false)]
    [InlineData(1536, 2048, 7.2f, 9.6f, true)]
    [InlineData(1080, 2160, 10.8f, 10.8f, false)]
    public void CameraAndLayoutFollowTheScreenAndAdaptPads(int w, int h, float helperSize, float resizeSize, bool pad)
    {
        Screen.SetResolution(w, h, false);
        var danger = Obj("Danger", Vector3.zero);
        var cam = Obj("Camera", Vector3.zero, null, typeof(Camera), typeof(ResizeCamera));
        On(Obj("Bottom", Vector3.zero, danger.transform), danger, cam);
        var helper = Obj("Helper", Vector3.zero, null, typeof(Camera), typeof(CameraHelper));
        var bg = Obj("Bg", Vector3.zero, null, typeof(SpriteRenderer), typeof(BackgroundScaler));
        bg.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/ChapterBg/Background_Park");
        var fit = Obj("Fit", Vector3.zero, null, typeof(RectTransform), typeof(HeightFit));
        fit.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 600);
        var dialog = Obj("Dialog", Vector3.zero, null, typeof(CanvasScaler), typeof(IpadDialog));
        dialog.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
        dialog.GetComponent<IpadDialog>().value = 1;
        On(helper, bg, fit, dialog);
        Engine.RunFrames(1);

        Assert.Equal(pad, ScreenHelper.isPad());
        Assert.Equal(helperSize, helper.GetComponent<Camera>().orthographicSize, 3);
        Assert.Equal(resizeSize, cam.GetComponent<Camera>().orthographicSize, 3);
        Assert.Equal(-resizeSize - 0.6f, danger.transform.GetChild(0).position.y, 3);
        Assert.Equal(2 * resizeSize * 100 + 0.01f, bg.transform.localScale.y, 2);
        Assert.Equal(600f * w / h, fit.GetComponent<RectTransform>().sizeDelta.x, 2);
        Assert.Equal(pad ? 1f : 0.5f, dialog.GetComponent<CanvasScaler>().matchWidthOrHeight);
    }

    // J15
    [Fact]
    public void ChapterSeventeenShowsTheDesertArtAndTheLineColourFollowsTheFill()
    {
        Singleton<SaveDateCtrl>.Instance.CurrentChapter = 17;
        var bg = Obj("Bg", Vector3.zero, null, typeof(RectTransform), typeof(Image), typeof(BackGroundCtrl));
        On(bg);
        Engine.RunFrames(1);

        Assert.Equal("Background_Desert", bg.GetComponent<Image>().sprite.name);
        TextureConfig config = Singleton<GameCtrl>.Instance.TextureConfig;
        Assert.Equal("Terrain_Desert_Fixed", config.TerrainTextrue.name);
        Assert.Null(config.ComicTextrue);
        Singleton<SkinSystemModel>.Instance.SkinData.BlockFill = BlockFillType.Theme_Doodle;
        Assert.Equal(new Color(0x13 / 255f, 0x37 / 255f, 0x61 / 255f), ColorHelper.LineColor);
    }

    [Theory]
    [InlineData(200, 2)]
    [InlineData(-200, 4)]
    [InlineData(0, 3)]
    public void ADragRightGoesBackAChapterAndLeftForward(float dx, int chapter)
    {
        Singleton<SaveDateCtrl>.Instance.CurrentChapter = 3;
        var select = Obj("LevelSelect", Vector3.zero, null, typeof(LevelSelectorController));
        var drag = Obj("Chapters", Vector3.zero, select.transform, typeof(RectTransform), typeof(ChapterDrag));
        Set(select.GetComponent<LevelSelectorController>(), "_chapterDrag", drag.GetComponent<ChapterDrag>());
        On(drag, select);
        Engine.RunFrames(1);

        var data = new UnityEngine.EventSystems.PointerEventData(null);
        Input.mousePosition = new Vector3(500, 900);
        drag.GetComponent<ChapterDrag>().OnBeginDrag(data);
        Input.mousePosition = new Vector3(500 + dx, 900);
        drag.GetComponent<ChapterDrag>().OnEndDrag(data);

        Assert.Equal(chapter, Singleton<SaveDateCtrl>.Instance.GetChapter());
    }
}
