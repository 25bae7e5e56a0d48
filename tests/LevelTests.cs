/*
 * Tests of single level mechanics, each built from bare GameObjects instead of a scene. Obj
 * creates objects inactive so that Set can write their serialized fields by reflection before On
 * activates them and their startup code runs. The constructor clears the event, save and skin
 * singletons, listens to every EventsType so Count can tell how often a goal or win fired, and
 * turns gravity off. Tests advance the engine frame by frame and check positions, velocities,
 * child counts and raised events. Dispose puts back the 1080x1920 resolution that the
 * screen-fitting theory changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Level mechanics, each in a small level built as its scene holds it (no gravity).
/// </summary>
public class LevelTests : EngineTest
{
    /// <summary>
    /// Instance fields of any visibility, for Set to find serialized private fields.
    /// </summary>
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    private readonly List<EventsType> raised = new List<EventsType>();

    public LevelTests()
    {
        // Dropping the cached instances gives each test a new event manager, save data and skin
        // data.
        foreach (Type t in new[] { typeof(Singleton<EventManager>), typeof(Singleton<SaveDateCtrl>), typeof(Singleton<SkinSystemModel>) })
        {
            SetStatic(t, "instance", null);
        }
        foreach (EventsType e in Enum.GetValues(typeof(EventsType)))
        {
            // Each lambda captures its own loop variable, so one listener per event type records
            // only that type.
            EventManager.Instance.AddListenEvent(e, () => raised.Add(e));
        }
        // Without gravity, bodies stay where they are placed and only the code under test moves
        // them.
        Physics2D.gravity = Vector2.zero;
    }

    public override void Dispose()
    {
        // Restores the 1080x1920 screen after CameraAndLayoutFollowTheScreenAndAdaptPads sets
        // other sizes, so later tests don't inherit them.
        Screen.SetResolution(1080, 1920, false);
        base.Dispose();
    }

    private int Count(EventsType e) => raised.Count(r => r == e);

    private static GameObject Obj(string name, params Type[] types) => Obj(name, Vector3.zero, null, types);

    /// <summary>An inactive object with the components: Set fills its fields, On activates it.</summary>
    private static GameObject Obj(string name, Vector3 pos, Transform parent, params Type[] types)
    {
        var go = new GameObject(name);
        // Because the object is inactive, Awake, OnEnable and Start are held back until On, after
        // Set has filled the fields.
        go.SetActive(false);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        Array.ForEach(types, t => go.AddComponent(t));
        return go;
    }

    /// <summary>Sets serialized fields (private ones too) by name/value pairs, on the script that has them.</summary>
    private static GameObject Set(GameObject go, params object[] pairs)
    {
        // Pairs are read as name, value. A name found on several scripts or base classes is set on
        // each of them, and a name that matches none is skipped without error.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
            {
                for (Type t = m.GetType(); t != null; t = t.BaseType)
                {
                    // Walking the base types reaches private fields declared on a base class,
                    // which GetField on the derived type does not return.
                    t.GetField((string)pairs[i], Any)?.SetValue(m, pairs[i + 1]);
                }
            }
        }
        return go;
    }

    private static void On(params GameObject[] objects) => Array.ForEach(objects, o => o.SetActive(true));

    private static GameObject Body(string name, Vector3 pos, params Type[] types)
    {
        // A dynamic box at pos, active at once so it can enter triggers and touch other colliders.
        var go = Obj(name, pos, null, new[] { typeof(Rigidbody2D), typeof(BoxCollider2D) }.Concat(types).ToArray());
        On(go);
        return go;
    }

    private static void Trigger(GameObject go) => go.GetComponent<Collider2D>().isTrigger = true;

    private static Rigidbody2D Rb(GameObject go) => go.GetComponent<Rigidbody2D>();

    // Water puzzles
    private static GameObject Pour(string name, Type type, Transform parent, int yield)
    {
        // Water source under parent, with small and big drop prefabs and a spawn point one unit
        // below as its first child, so the poured drops are childCount - 1.
        var go = Obj(name, Vector3.zero, parent, type);
        return Set(go, "waterYield", yield, "initSpeed", 1f, "smallWater", Obj("S", typeof(Rigidbody2D)),
            "bigWater", Obj("B", typeof(Rigidbody2D)), "initWaterPoint", Obj("Point", new Vector3(0, -1), go.transform));
    }

    [Fact]
    public void FaucetPoursItsYieldEveryThirdDropBigAndStops()
    {
        var faucet = Set(Pour("Faucet", typeof(Faucet), null, 5), "bl_play", true);
        On(faucet);

        Engine.RunFrames(120);

        // Children 1 to 5 are the drops after the spawn point; their first letters come from the S
        // and B prefab names, so every third drop is big.
        Assert.Equal("SSBSS", string.Concat(Enumerable.Range(1, 5).Select(i => faucet.transform.GetChild(i).name[0])));
        // The spawn point plus all 5 drops of the yield.
        Assert.Equal(6, faucet.transform.childCount);
        // A wake-up once the supply is out pours nothing more.
        Reg.EventDispatcher.DispatchEvent(AppEventType.WAKE_UP_GAME);
        Engine.RunFrames(60);
        Assert.Equal(6, faucet.transform.childCount);
    }

    [Fact]
    public void PipeSwitchClickStartsAndASecondClickStopsThePipe()
    {
        // Tagged MainCamera so the switch can be clicked through Camera.main, placed at z -10 in
        // front of the scene.
        var cam = Obj("Camera", new Vector3(0, 0, -10), null, typeof(Camera));
        cam.tag = "MainCamera";
        var pipe = Obj("WaterPipe", typeof(WaterPipe));
        var hor = Pour("PipeHor", typeof(WaterPipe_faucet), pipe.transform, 10);
        var ver = Pour("PipeVer", typeof(WaterPipe_faucet), pipe.transform, 100);
        Set(pipe, "PipeHor", hor, "PipeVer", ver, "waterPipe_hor", hor.GetComponent<WaterPipe_faucet>(), "waterPipe_ver", ver.GetComponent<WaterPipe_faucet>());
        var onOff = Set(Obj("Switch", typeof(WaterPipe_OnOff), typeof(BoxCollider2D)), "_waterPipe", pipe.GetComponent<WaterPipe>());
        On(cam, pipe, onOff);
        var drops = new List<int>();
        // Centre of a 1080x1920 screen, over the switch at the origin.
        Input.mousePosition = new Vector3(540, 960);

        // Each pass pours for 30 frames, counts the horizontal pipe's drops, then clicks once: on,
        // off, on, off.
        for (int click = 0; click < 4; click++)
        {
            Engine.RunFrames(30);
            drops.Add(hor.transform.childCount - 1);
            Input.PressMouse(0);
            Engine.RunFrames(1);
            Input.ReleaseMouse(0);
        }

        // Started again, it pours what is left of its yield of 10 and stops there.
        Assert.Equal(new[] { 0, 6, 6, 10 }, drops);
        // The vertical pipe stays inactive through all the clicks.
        Assert.False(ver.activeSelf);
    }

    [Fact]
    public void WaterManagerRisesWithNamedPartsAndFinishesOncePastWinValue()
    {
        var water = Set(Obj("Water", typeof(WaterManager)), "winValue", 5.1f);
        On(water);

        // One contact area for 30 frames puts the level at 1.2/15, about 0.08.
        WaterManager.Instance.AddContactArea(new GameObject("1_a"));
        Engine.RunFrames(30);
        Assert.Equal(1.2f / 15, WaterManager.Instance.high, 4);
        WaterManager.Instance.AddContactArea(new GameObject("2_b"));
        Engine.RunFrames(80);
        // Two areas for 110 frames are still below winValue 5.1; 300 more frames pass it,
        // TARGET_FINISH fires once and the water ends at y 0.1.
        Assert.Equal(0, Count(EventsType.TARGET_FINISH));
        Engine.RunFrames(300);

        Assert.Equal(1, Count(EventsType.TARGET_FINISH));
        Assert.Equal(0.1f, water.transform.position.y, 3);
    }

    // A drawn line counts by the corners of its polygon under the level (none of its area while
    // its top stays above the water); a fill adds no mass.
    [Theory]
    [InlineData("Line", 0.5f, 1.2f, 1.25f)]
    [InlineData("Line", 1f, 1f, 1.01f)]
    [InlineData("Fill", 0.5f, 1f, 1.01f)]
    public void WaterLevelRisesByTheMassOfABodyInItsTrigger(string tag, float halfHeight, float min, float max)
    {
        var tank = Obj("Tank");
        var mass = Obj("Mass", Vector3.zero, tank.transform, typeof(Rigidbody2D), typeof(PolygonCollider2D));
        mass.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(-1, 1) };
        Rb(mass).useAutoMass = true;
        Rb(mass).bodyType = RigidbodyType2D.Kinematic;
        // The tank's y scale is the water level. Mass is a 2x2 kinematic square with auto mass,
        // and Top at y 1.4 is the target height.
        var logic = Set(Obj("Water", Vector3.zero, tank.transform, typeof(WaterLogic)), "massTatget", mass, "targetHeight_obj", Obj("Top", new Vector3(0, 1.4f), null).transform);
        On(tank, mass, logic);

        Engine.RunFrames(60);
        // With nothing added, the level stays at scale 1.
        Assert.Equal(1f, tank.transform.localScale.y);
        var shape = Obj("Shape", new Vector3(0, 0.5f), null);
        var part = Obj(tag, new Vector3(0, 0.5f), shape.transform, typeof(Rigidbody2D), typeof(PolygonCollider2D));
        part.tag = tag;
        // The part is 1 wide, from -0.5 up to halfHeight, inside a Shape parent at y 0.5.
        part.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, halfHeight), new Vector2(-0.5f, halfHeight) };
        On(shape, part);
        Engine.RunFrames(600);

        Assert.InRange(tank.transform.localScale.y, min, max);
        // Only the short Line lifts the scale above 1.2 and raises TARGET_FINISH; the taller Line
        // and the Fill stay near 1.
        Assert.Equal(max > 1.2f ? 1 : 0, Count(EventsType.TARGET_FINISH));
    }

    // Electric hazards
    private static GameObject Axle(Vector3 pos, float force, int dir)
    {
        // An axle with a 2x0.5 blade child; force and dir set how fast and which way it spins.
        var axle = Set(Obj("Axle", pos, null, typeof(Rigidbody2D), typeof(RotationAxis)), "force", force, "dir", dir);
        var blade = Obj("Blade", pos, axle.transform, typeof(Rigidbody2D), typeof(BoxCollider2D));
        blade.GetComponent<BoxCollider2D>().size = new Vector2(2, 0.5f);
        On(blade, axle);
        return axle;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SwitchSetsEveryHazardAndATriggerEntryFlipsThem(bool startOff)
    {
        // The button starts 20 units below, away from the switch's trigger.
        var button = Obj("Button", new Vector3(0, -20), null, typeof(Rigidbody2D), typeof(SpriteRenderer));
        var sprites = new[] { Resources.Load<Sprite>("Sprites/Tutorial/hand"), Resources.Load<Sprite>("Sprites/Tutorial/halo") };
        var onOff = Set(Obj("OnOff", typeof(Electric_OnOff), typeof(BoxCollider2D)), "OnOffBtn", button, "bl_isTrigger", startOff, "buttonSprites", sprites);
        Trigger(onOff);
        var fan = Set(Obj("Fan", new Vector3(10, 0), null, typeof(RotateAnimation)), "speed", 90f);
        On(button, onOff, fan);
        var axle = Axle(new Vector3(-10, 0), 30, 1);

        Engine.RunFrames(30);
        // When the hazards start on, the fan's speed of 90 for 30 frames (half a second) turns it
        // 45 degrees, and the axle's force 30 with dir 1 gives -90.
        Assert.Equal(startOff ? 0f : 45f, fan.transform.eulerAngles.z, 1);
        Assert.Equal(startOff ? 0f : -90f, Rb(axle).angularVelocity);
        // A box entering the switch trigger flips every hazard: the fan's isOn and the axle's spin
        // swap.
        Body("Box", Vector3.zero);
        Engine.RunFrames(30);

        Assert.Equal(startOff, fan.GetComponent<RotateAnimation>().isOn);
        Assert.Equal(startOff ? -90f : 0f, Rb(axle).angularVelocity);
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
        // Once active, the axle drops the blade's own Rigidbody2D and adds an ElectricTrigger
        // child with a trigger collider; force 20 with dir -1 spins it at 60.
        Assert.Null(blade.GetComponent<Rigidbody2D>());
        Assert.True(blade.Find("ElectricTrigger").GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(60f, Rb(axle).angularVelocity);

        // The wall overlaps the blade. Only a static, non-trigger wall pauses the spin, and moving
        // it 20 units away brings back 60.
        var wall = Body("Wall", new Vector3(0, 0.2f));
        Rb(wall).bodyType = type;
        wall.GetComponent<Collider2D>().isTrigger = trigger;
        Engine.RunFrames(5);
        Assert.Equal(pauses ? 0f : 60f, Rb(axle).angularVelocity);
        wall.transform.position = new Vector3(0, 20);
        Engine.RunFrames(5);
        Assert.Equal(60f, Rb(axle).angularVelocity);
    }

    // Level goals
    [Theory]
    [InlineData(typeof(Scorpion))]
    [InlineData(typeof(Vulture))]
    public void CreatureMovedPastItsDistanceWinsOnceAndTheCatSmiles(Type creature)
    {
        var smile = Resources.Load<Sprite>("Sprites/Tutorial/hand");
        var panel = Obj("CatPanel", typeof(Image), typeof(DogGame_CatPanel));
        Set(panel, "_cat", panel.GetComponent<Image>(), "_smile", smile);
        var pet = Obj("Pet", new Vector3(2, 2), null, typeof(Animator), typeof(ParticleSystem), creature);
        On(Set(pet, "distance", 1f, "_particleSystem", pet.GetComponent<ParticleSystem>()), panel);

        // Starting from x 2, x 2.9 is under the distance of 1 and doesn't win, 3.1 passes it and
        // wins, and moving back to 2 must not win a second time.
        foreach (float x in new[] { 2.9f, 3.1f, 2f })
        {
            pet.transform.position = new Vector3(x, 2);
            Engine.RunFrames(10);
            Assert.Equal(x == 2.9f ? 0 : 1, Count(EventsType.GAME_WIN));
        }

        // After the win, the creature's Animations parameter is 1 and the cat panel shows the
        // smile sprite.
        Assert.Equal(1, pet.GetComponent<Animator>().GetInteger("Animations"));
        Assert.Same(smile, panel.GetComponent<Image>().sprite);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BeehiveWinsAfterWaitTimeUnlessABeeRetriesTheLevel(bool beeComes)
    {
        var hive = Set(Obj("Cat", typeof(Cat_Beehive), typeof(BoxCollider2D)), "waitTime", 2f);
        Trigger(hive);
        On(hive);
        Engine.RunFrames(5);

        // BEE_START begins the 2 s wait, and 84 frames take it to 1.4 s.
        EventManager.Instance.InvokingEvent(EventsType.BEE_START);
        Engine.RunFrames(84);
        // The bee is either inside the hive's trigger or 5 units above it, outside.
        Body("Bee", beeComes ? Vector3.zero : new Vector3(0, 5)).tag = "Bee";
        Engine.RunFrames(30);
        // At 114 frames, about 1.9 s, neither case has won yet; 42 more frames take it to 2.6 s.
        Assert.Equal(0, Count(EventsType.GAME_WIN));
        Engine.RunFrames(42);

        // A bee 1.4 s into the 2 s wait (frames of 1/60 s): the win that would come at 2 s is
        // cancelled, the retry reloads the level at about 2.4 s.
        Assert.Equal(beeComes, hive == null);
        Assert.Equal(beeComes ? 0 : 1, Count(EventsType.GAME_WIN));
    }

    [Fact]
    public void FirstCatStartsItsAnimationWhenTheLidLeaves()
    {
        var cat = Obj("Cat", typeof(Animator), typeof(FirstGameCat), typeof(BoxCollider2D));
        Trigger(cat);
        var lid = Body("Lid", Vector3.zero);
        var other = Body("Other", Vector3.zero);
        // The lid and another body both start inside the cat's trigger.
        On(Set(cat, "lid", lid));
        Engine.RunFrames(5);

        other.transform.position = new Vector3(0, 5);
        Engine.RunFrames(5);
        // Another body leaving does not start the animator; only the lid leaving does.
        Assert.False(cat.GetComponent<Animator>().enabled);
        lid.transform.position = new Vector3(0, 5);
        Engine.RunFrames(5);

        Assert.True(cat.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void StarCountsOnceAndGoesAway()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Game1");
        // The star is counted on this GameController, read back through GameController.Instance.
        new GameObject("Game").AddComponent<GameController>();
        var star = Obj("Star", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(GetStar));
        Rb(star).bodyType = RigidbodyType2D.Kinematic;
        Trigger(star);
        On(star);
        // A plain box in the star counts nothing; only bodies with CanTriggerStar do.
        Body("Box", Vector3.zero);
        Engine.RunFrames(5);
        Assert.Equal(0, GameController.Instance.StarCount);

        Body("Ball", Vector3.zero, typeof(CanTriggerStar));
        Engine.RunFrames(5);
        // A second ball in the same spot doesn't count again: the total stays 1, and star == null
        // shows through Unity's equality that the star object was destroyed.
        Body("Ball2", Vector3.zero, typeof(CanTriggerStar));
        Engine.RunFrames(40);

        Assert.Equal(1, GameController.Instance.StarCount);
        Assert.True(star == null);
    }

    // Movers and portals
    [Fact]
    public void TranslatorsTurnAtTheirLimitsAndRopeHeadsFollow()
    {
        // Mover i starts at (3i, 3i). Even movers are tracked on x and odd movers on y.
        var movers = new[] { typeof(HorizontalTranslate), typeof(VerticalTranslate), typeof(HorizontalRelativeTranslate), typeof(VerticalRelativeIntervalTranslate) }
            .Select((t, i) => Obj(t.Name, new Vector3(3 * i, 3 * i), null, typeof(Rigidbody2D), t)).ToArray();
        Array.ForEach(movers, m => Rb(m).bodyType = RigidbodyType2D.Kinematic);
        Set(movers[0], "min", -1f, "max", 1f);
        Set(movers[1], "min", 2f, "max", 4f);
        Set(movers[2], "min", -2f, "max", 1f);
        Set(movers[3], "distance", 2f, "timeInterval", 0.5f);
        var cam = Obj("Camera", new Vector3(0, 0, -10), null, typeof(Camera));
        cam.tag = "MainCamera";
        var rope = Obj("Rope", typeof(Rope), typeof(DragRopeWithMouse));
        var swing = Obj("Swing", typeof(Rope), typeof(RopeSlefMovementControl));
        On(Obj("Head", Vector3.zero, rope.transform, typeof(Rigidbody2D)), Obj("Head", Vector3.zero, swing.transform, typeof(Rigidbody2D)), rope, swing, cam);
        On(movers);
        Input.mousePosition = new Vector3(810, 960);
        var seen = movers.Select(o => new List<float>()).ToArray();

        for (int f = 0; f < 300; f++)
        {
            Engine.RunFrames(1);
            for (int i = 0; i < 4; i++)
            {
                seen[i].Add(i % 2 == 0 ? movers[i].transform.position.x : movers[i].transform.position.y);
            }
        }

        // The relative movers' limits include their start: mover 2 at x 6 with -2..1 gives 4..7,
        // and mover 3 at y 9 moving 2 gives 9..11.
        var limits = new[] { (-1f, 1f), (2f, 4f), (4f, 7f), (9f, 11f) };
        for (int i = 0; i < 4; i++)
        {
            // Each mover must reach its limits and overshoot them by no more than 0.1.
            Assert.InRange(seen[i].Min(), limits[i].Item1 - 0.1f, limits[i].Item1);
            Assert.InRange(seen[i].Max(), limits[i].Item2, limits[i].Item2 + 0.1f);
        }
        // After 26 frames, mover 3 is still at its start of 9.
        Assert.Equal(9f, seen[3][25]);
        // The dragged rope's head is expected where the mouse at screen x 810 maps into the world.
        Assert.Equal(new Vector3(1.40625f, 0), rope.transform.GetChild(0).position);
        // After 300 frames, which is 5 s, the swing head's x velocity reads 2·sin(5).
        Assert.Equal(2 * Mathf.Sin(5), Rb(swing.transform.GetChild(0).gameObject).velocity.x, 3);
    }

    [Fact]
    public void PortalSendsAPlayerThroughToTheOtherKeepingItsVelocity()
    {
        var a = Obj("PortalA", typeof(CircleCollider2D), typeof(Portal));
        var b = Obj("PortalB", new Vector3(10, 0), null, typeof(CircleCollider2D), typeof(Portal));
        Set(a, "otherPortal", b.GetComponent<Portal>());
        Set(b, "otherPortal", a.GetComponent<Portal>());
        Trigger(a);
        Trigger(b);
        On(a, b);
        // The ball starts 3 units left of portal A moving (3, 1), so it reaches A well within the
        // 180 frames.
        var player = Body("Ball", new Vector3(-3, 0));
        player.tag = "Player";
        Rb(player).velocity = new Vector2(3, 1);

        Engine.RunFrames(180);

        Assert.Equal(new Vector2(3, 1), Rb(player).velocity);
        Assert.Equal(Vector3.one, player.transform.localScale);
        // Ending at x 11..13 and y 0.3..1 with the same velocity and scale shows it came out of B
        // at x 10 rather than flying on from A.
        Assert.InRange(player.transform.position.x, 11, 13);
        Assert.InRange(player.transform.position.y, 0.3f, 1);
    }

    // Screen fitting
    [Theory]
    [InlineData(1080, 1920, 9.6f, 9.6f, false)]
    [InlineData(1536, 2048, 7.2f, 9.6f, true)]
    [InlineData(1080, 2160, 10.8f, 10.8f, false)]
    public void CameraAndLayoutFollowTheScreenAndAdaptPads(int w, int h, float helperSize, float resizeSize, bool pad)
    {
        // The expected sizes follow 5.4·h/w: 5.4·1920/1080 = 9.6, 5.4·2160/1080 = 10.8 and
        // 5.4·2048/1536 = 7.2, which ResizeCamera keeps at 9.6 on the 3:4 pad screen.
        Screen.SetResolution(w, h, false);
        var danger = Obj("Danger");
        var cam = Obj("Camera", typeof(Camera), typeof(ResizeCamera));
        On(Obj("Bottom", Vector3.zero, danger.transform), danger, cam);
        var helper = Obj("Helper", typeof(Camera), typeof(CameraHelper));
        var bg = Obj("Bg", typeof(SpriteRenderer), typeof(BackgroundScaler));
        bg.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/ChapterBg/Background_Park");
        var fit = Obj("Fit", typeof(RectTransform), typeof(HeightFit));
        fit.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 600);
        var dialog = Set(Obj("Dialog", typeof(CanvasScaler), typeof(IpadDialog)), "value", 1);
        dialog.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
        On(helper, bg, fit, dialog);
        Engine.RunFrames(1);

        Assert.Equal(pad, ScreenHelper.isPad());
        Assert.Equal(helperSize, helper.GetComponent<Camera>().orthographicSize, 3);
        Assert.Equal(resizeSize, cam.GetComponent<Camera>().orthographicSize, 3);
        // Danger's bottom child sits 0.6 below the camera's lower edge, and the background's y
        // scale is the view height of 2·size times 100, plus 0.01.
        Assert.Equal(-resizeSize - 0.6f, danger.transform.GetChild(0).position.y, 3);
        Assert.Equal(2 * resizeSize * 100 + 0.01f, bg.transform.localScale.y, 2);
        // HeightFit sets width to height times aspect, for example 600·1080/1920 = 337.5.
        Assert.Equal(600f * w / h, fit.GetComponent<RectTransform>().sizeDelta.x, 2);
        // On a pad the dialog scaler matches height fully; elsewhere the 0.5 set here is left
        // alone.
        Assert.Equal(pad ? 1f : 0.5f, dialog.GetComponent<CanvasScaler>().matchWidthOrHeight);
    }

    // Chapter art and level select
    [Fact]
    public void ChapterSeventeenShowsTheDesertArtAndTheLineColourFollowsTheFill()
    {
        Singleton<SaveDateCtrl>.Instance.CurrentChapter = 17;
        var bg = Obj("Bg", typeof(RectTransform), typeof(Image), typeof(BackGroundCtrl));
        On(bg);
        Engine.RunFrames(1);

        Assert.Equal("Background_Desert", bg.GetComponent<Image>().sprite.name);
        TextureConfig config = Singleton<GameCtrl>.Instance.TextureConfig;
        // Chapter 17 has a desert terrain texture and no comic texture.
        Assert.Equal("Terrain_Desert_Fixed", config.TerrainTextrue.name);
        Assert.Null(config.ComicTextrue);
        // The line colour is read after the block fill changes to Theme_Doodle, and the test
        // expects it to change with the fill.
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
        var select = Obj("LevelSelect", typeof(LevelSelectorController));
        var drag = Obj("Chapters", Vector3.zero, select.transform, typeof(RectTransform), typeof(ChapterDrag));
        On(drag, Set(select, "_chapterDrag", drag.GetComponent<ChapterDrag>()));
        Engine.RunFrames(1);

        // The drag reads the pointer from Input.mousePosition, which is moved between the two
        // calls, not from this event data.
        var data = new UnityEngine.EventSystems.PointerEventData(null);
        Input.mousePosition = new Vector3(500, 900);
        drag.GetComponent<ChapterDrag>().OnBeginDrag(data);
        Input.mousePosition = new Vector3(500 + dx, 900);
        drag.GetComponent<ChapterDrag>().OnEndDrag(data);

        // From chapter 3, a drag 200 px right goes to 2, 200 px left goes to 4, and no movement
        // stays on 3.
        Assert.Equal(chapter, Singleton<SaveDateCtrl>.Instance.GetChapter());
    }
}
