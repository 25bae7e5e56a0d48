/*
 * Drives the game's effect, physics-helper and singleton components through the test engine and
 * asserts the transforms, colours, velocities and registrations they produce after set numbers of
 * frames. Each test builds its objects in code, often inactive through Off so that fields are set
 * before the component wakes, then advances time with Engine.RunFrames. The assertions treat one
 * frame as 1/60 s: the paused particle test gets 0.5 s from 30 frames. The constructor clears
 * static singleton state so that one test's instance or loaded flag never reaches the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EffectTests : EngineTest
{
    /// <summary>
    /// The base constructor has already run Engine.Reset, but these static fields would otherwise
    /// keep a previous test's instance or loaded flag.
    /// </summary>
    public EffectTests()
    {
        SetStatic(typeof(Singleton<GameItemBin>), "instance", null);
        SetStatic(typeof(DontDestroyLoader), "isLoaded", false);
        SetStatic(typeof(SingleMono<EditorHint>), "_instance", null);
    }

    // An inactive object to give components and fields before it wakes.
    private static GameObject Off(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Passes when actual lies within tolerance of expected on either side. The default of 0.01
    /// suits values interpolated over frames, which seldom land exactly on the target.
    /// </summary>
    private static void AssertNear(float expected, float actual, float tolerance = 0.01f)
    {
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }

    /// <summary>
    /// At 60 frames per second, after 18 frames (0.3 s) the pop effect reads 1.1 while the red
    /// point still holds its start scale of 0.5. At frame 78 (1.3 s) the red point reads 1.1, and
    /// by frame 118 all three have settled exactly on one.
    /// </summary>
    [Fact]
    public void ScaleEffectsGrowAndBounceToOne()
    {
        var grow = new GameObject("Grow").AddComponent<ScaleEffect>().transform;
        var pop = new GameObject("Pop").AddComponent<ScaleEffectUp>().transform;
        GameObject dot = Off("RedPoint");
        dot.transform.localScale = Vector3.one * 0.5f;
        dot.AddComponent<RedPointAnim>();
        dot.SetActive(true);

        // One frame in, the grow effect is still near zero rather than at its final size.
        Engine.RunFrames(1);
        Assert.InRange(grow.localScale.x, 0f, 0.2f);
        Engine.RunFrames(17);
        AssertNear(1.1f, pop.localScale.x);
        Assert.Equal(0.5f, dot.transform.localScale.x);
        Engine.RunFrames(60);
        AssertNear(1.1f, dot.transform.localScale.x);
        Engine.RunFrames(40);

        Assert.Equal(Vector3.one, grow.localScale);
        Assert.Equal(Vector3.one, pop.localScale);
        Assert.Equal(Vector3.one, dot.transform.localScale);

        // Hidden, the red point stops pulsing (its next pulse was due at 2.88 s); shown, it starts again.
        dot.SetActive(false);
        Engine.RunFrames(60);
        Assert.Equal(Vector3.one, dot.transform.localScale);
        // The 78 frames back to 1.1 equal the first run's 1 + 17 + 60, so showing the point again
        // restarts its schedule from the beginning.
        dot.SetActive(true);
        Engine.RunFrames(78);
        AssertNear(1.1f, dot.transform.localScale.x);
    }

    [Fact]
    public void LoopingEffectsPingPongTurnAndSway()
    {
        var fade = new GameObject("Fade").AddComponent<Image>();
        fade.gameObject.AddComponent<FadeEffect>();
        var turn = new GameObject("Turn").AddComponent<RotateEffect>().transform;
        var shake = new GameObject("Shake").AddComponent<Image>();
        shake.gameObject.AddComponent<ShakeAnim>();

        // After 120 frames (2 s) each loop sits at one extreme: the fade is opaque, the turn is at
        // 300°, and the sway is at +30° with x at 0.2. After 120 more frames the fade and the sway
        // are at the opposite extreme.
        Engine.RunFrames(120);
        AssertNear(1f, fade.color.a);
        AssertNear(300f, turn.localEulerAngles.z, 0.1f);
        AssertNear(30f, shake.transform.localEulerAngles.z, 0.1f);
        AssertNear(0.2f, shake.transform.position.x);
        Engine.RunFrames(120);

        AssertNear(0f, fade.color.a);
        // Euler angles read back in the range 0–360, so a sway of -30° appears as 330°.
        AssertNear(-30f + 360f, shake.transform.localEulerAngles.z, 0.1f);
        AssertNear(-0.2f, shake.transform.position.x);
    }

    [Fact]
    public void FrameEffectsFollowTheirInput()
    {
        // Tagged MainCamera so that components looking up the main camera find this one; its
        // position drives the parallax, follow and screen-to-world checks below.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject strip = Off("Strip");
        var cycle = strip.AddComponent<SpriteCycle>();
        for (int i = 0; i < 2; i++)
        {
            var part = new GameObject("Part" + i).AddComponent<SpriteRenderer>();
            // Each part is 200 by 100 pixels, and the asserted local x values of 1 and 3 place the
            // two parts two units apart.
            part.sprite = Sprite.FromTexture(new Texture2D(200, 100, TextureFormat.RGBA32, false), "s");
            part.transform.SetParent(strip.transform, false);
            cycle.spriteRenderers.Add(part);
        }
        // With a factor of (0.5, 0.25), the camera's y of 2 moves the strip to y 0.5.
        strip.AddComponent<SpriteCycleParallax>().factor = new Vector2(0.5f, 0.25f);
        strip.SetActive(true);
        GameObject follower = Off("Follower");
        var follow = follower.AddComponent<Follow>();
        follow.target = camera.transform;
        follow.offset = new Vector3(0f, 1f, 0f);
        follower.SetActive(true);
        GameObject cat = Off("Cat");
        cat.AddComponent<Animator>();
        cat.AddComponent<CharacterMotion>();
        cat.SetActive(true);
        var trace = new GameObject("Trace").AddComponent<ParticleSystem>();
        trace.gameObject.AddComponent<TraceParticle>();
        var flow = new GameObject("Flow").AddComponent<TextureFlowEffect>();
        var material = new Material("Water");

        camera.transform.position = new Vector3(10f, 2f, -10f);
        Input.SetAxis("Horizontal", -0.5f);
        // The checks imply a 1080×1920 screen centred on the camera at 192 pixels per unit. (810,
        // 1440) is 270 and 480 pixels off centre, which gives 1.40625 and 2.5 units, so (11.40625,
        // 4.5); (540, 960) maps back to the camera's (10, 2).
        Input.mousePosition = new Vector3(810f, 1440f, 0f);
        Input.PressMouse(0);
        Engine.RunFrames(1);
        // Init runs after the first frame, so the offsets checked later come from the following 59
        // frames, just under one second.
        flow.Init(material, 1, 2, 0.5f);
        Assert.Equal(new Vector3(1f, 0f, 0f), cycle.spriteRenderers[0].transform.localPosition);
        Assert.Equal(new Vector3(3f, 0f, 0f), cycle.spriteRenderers[1].transform.localPosition);
        Assert.Equal(0.5f, strip.transform.localPosition.y);
        Assert.Equal(new Vector3(10f, 3f, -10f), follower.transform.position);
        // A negative horizontal axis turns the cat to face 180° and sets Forward to the axis's
        // magnitude, 0.5. Once the axis is released the cat keeps that facing.
        Assert.Equal(180f, cat.transform.localEulerAngles.y, 3);
        Assert.Equal(0.5f, cat.GetComponent<Animator>().GetFloat("Forward"));
        Assert.Equal(new Vector3(11.40625f, 4.5f, 0f), trace.transform.position);
        Assert.True(trace.isPlaying);

        Input.SetAxis("Horizontal", 0f);
        Input.mousePosition = new Vector3(540f, 960f, 0f);
        Engine.RunFrames(59);
        Assert.Equal(180f, cat.transform.localEulerAngles.y, 3);
        Assert.Equal(0f, cat.GetComponent<Animator>().GetFloat("Forward"));
        Assert.Equal(new Vector3(10f, 2f, 0f), trace.transform.position);
        AssertNear(0.5f, material.mainTextureOffset.x);
        AssertNear(1f, material.mainTextureOffset.y);
        Input.ReleaseMouse(0);
        // Destroying the flow effect puts the material's offset back to zero, and releasing the
        // mouse stops the trace particles; both show one frame later.
        Object.Destroy(flow);
        Engine.RunFrames(1);
        Assert.False(trace.isPlaying);
        Assert.Equal(Vector2.zero, material.mainTextureOffset);
    }

    [Fact]
    public void UnscaledTimeParticleSimulatesOnlyWhilePaused()
    {
        GameObject sparks = Off("Sparks");
        var particles = sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<UnscaledTimeParticle>()._particleSystem = particles;
        sparks.SetActive(true);

        // At a time scale of one the system is not advanced at all. Once the game is paused, 30
        // frames advance it by 0.5 s of unscaled time.
        Engine.RunFrames(30);
        Assert.Equal(0f, particles.time);
        Time.timeScale = 0f;
        Engine.RunFrames(30);

        AssertNear(0.5f, particles.time);
    }

    [Fact]
    public void TempEffectFadesAndHidesAfterACollision()
    {
        GameObject platform = Off("Platform");
        var sprite = platform.AddComponent<SpriteRenderer>();
        platform.AddComponent<BoxCollider2D>();
        platform.AddComponent<TempEffect>();
        platform.SetActive(true);
        var ball = new GameObject("Ball");
        // The ball starts just above the platform and falls onto it under gravity, which gives the
        // collision that starts the effect.
        ball.transform.position = new Vector3(0f, 1.05f, 0f);
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<Rigidbody2D>();

        // 30 frames in, the platform is still fully visible; 40 more frames bring its alpha to
        // zero and deactivate it.
        Engine.RunFrames(30);
        Assert.True(platform.activeSelf);
        Assert.Equal(1f, sprite.color.a);
        Engine.RunFrames(40);

        Assert.Equal(0f, sprite.color.a);
        Assert.False(platform.activeSelf);
    }

    [Fact]
    public void CountDownAndTextSpacingShapeTheirText()
    {
        GameObject badge = Off("CountDown");
        var scaler = new GameObject("Scaler").transform;
        scaler.SetParent(badge.transform, false);
        var number = new GameObject("Number").AddComponent<Text>();
        number.transform.SetParent(scaler, false);
        Set(badge.AddComponent<CountDownSprite>(), "_countDownText", number);
        badge.SetActive(true);
        // Activating the badge leaves the number hidden until a value is shown.
        Assert.False(number.gameObject.activeSelf);
        // 2.75 shows its whole part, 2. Its fraction, 0.75, becomes the alpha, and the scaler
        // grows to 1.25.
        CountDownSprite.Instance.UpdateShow(2.75f);
        Assert.Equal("2", number.text);
        Assert.Equal(new Vector3(1.25f, 1.25f, 1f), scaler.localScale);
        Assert.Equal(0.75f, number.color.a);

        GameObject label = Off("Label");
        var text = label.AddComponent<Text>();
        text.fontSize = 10;
        text.text = "ab\ncd";
        label.AddComponent<TextSpacing>()._textSpacing = 5f;
        label.SetActive(true);
        List<UIVertex> verts = text.vertices;

        // Each glyph is a quad of four vertices, so q*4 and q*4+3 are the first and last vertex of
        // the q-th quad. Quad 2 is the line break at x 20, and the second line starts back at x 0.
        Assert.Equal(new[] { 0f, 10f, 20f, 0f, 10f }, Enumerable.Range(0, 5).Select(q => verts[q * 4].position.x));
        Assert.Equal(new[] { 0f, 10f, 20f, 0f, 10f }, Enumerable.Range(0, 5).Select(q => verts[q * 4 + 3].position.x));
    }

    [Fact]
    public void ExplosionsPushBodiesAsDescribed()
    {
        var body = new GameObject("Crate").AddComponent<Rigidbody2D>();
        body.transform.position = new Vector3(2f, 0f, 0f);
        body.gameObject.AddComponent<BoxCollider2D>().offset = new Vector2(0f, 1f);
        // The push is the vector from the explosion to the collider centre times the force. The
        // collider sits at (2, 1), so 3 × (2, 1) = (6, 3), and the negative angular velocity is a
        // clockwise spin.
        body.AddExplosionForce(3f, 99f, Vector3.zero, 99f);
        Assert.Equal(new Vector2(6f, 3f), body.velocity);
        Assert.True(body.angularVelocity < 0f);
        // A body with no collider gets a box one at its centre.
        var bare = new GameObject("Bare").AddComponent<Rigidbody2D>();
        bare.transform.position = new Vector3(0f, 2f, 0f);
        // The box added at the body's centre (0, 2) gives 3 × (0, 2) = (0, 6).
        bare.AddExplosionForce(3f, 99f, Vector3.zero, 99f);
        Assert.Equal(new Vector2(0f, 6f), bare.velocity);

        var parent = new GameObject("Cart").AddComponent<Rigidbody2D>();
        var wheel = new GameObject("Wheel").AddComponent<Rigidbody2D>();
        wheel.transform.position = new Vector3(0f, -1f, 0f);
        // The wheel's offset from the explosion, (0, -1) × 2, is applied to the parent. A null
        // parent applies nothing, and the wheel itself stays still.
        wheel.AddExplosionForceToParent(parent, 2f, 0f, Vector3.zero, 1f);
        wheel.AddExplosionForceToParent(null, 2f, 0f, Vector3.zero, 1f);
        Assert.Equal(new Vector2(0f, -2f), parent.velocity);
        Assert.Equal(Vector2.zero, wheel.velocity);

        var near = new GameObject("Near").AddComponent<Rigidbody2D>();
        near.transform.position = new Vector3(5f, 0f, 0f);
        var far = new GameObject("Far").AddComponent<Rigidbody2D>();
        far.transform.position = new Vector3(20f, 0f, 0f);
        // Gravity is off, so the next frame's velocities come only from the explosions.
        foreach (Rigidbody2D b in new[] { body, bare, parent, wheel, near, far })
        {
            b.gravityScale = 0f;
        }
        // This overload takes effect on the next physics step. Within radius 10, the near body at
        // 5 gets x 0.5 and the far one at 20 gets none, while both get the same vertical 0.8.
        near.AddExplosionForce(60f, Vector3.zero, 10f, 2f);
        far.AddExplosionForce(60f, Vector3.zero, 10f, 2f);
        Engine.RunFrames(1);
        AssertNear(0.5f, near.velocity.x, 1e-4f);
        AssertNear(0.8f, near.velocity.y, 1e-4f);
        Assert.Equal(0f, far.velocity.x);
        AssertNear(0.8f, far.velocity.y, 1e-4f);
    }

    [Fact]
    public void AProfileBecomesAUserAndEmptyInputNull()
    {
        User user = UserUtils.GetTestUser();

        Assert.Equal("Alex Sample", user.displayName);
        Assert.Equal(1, user.authType);
        Assert.Equal(-1, user.gender);
        Assert.True(user.isValid);
        // An empty input yields null instead of a user.
        Assert.Null(UserUtils.parseUser(""));
    }

    [Fact]
    public void SaveThisRegistersClonesUnderTheirNameUntilDestroyed()
    {
        var prefab = new GameObject("Door", false) { isTemplate = true };
        prefab.AddComponent<SaveThis>();
        var door = Object.Instantiate(prefab);
        var second = Object.Instantiate(prefab);
        // The bin is keyed by the prefab's name, not the clone's: after two clones it holds a
        // single entry, and that entry is the first clone.
        Dictionary<string, GameObject> bin = Singleton<GameItemBin>.Instance.GameItemMonoDic;

        Assert.Equal("Door(Clone)", door.name);
        Assert.Same(door, bin["Door"]);
        Assert.Single(bin);
        // Destroy completes at the end of the frame. Removing the first clone empties the entry
        // even though the second clone is still alive.
        Object.Destroy(door);
        Engine.RunFrames(1);
        Assert.Empty(bin);
        Assert.True(second);
    }

    [Fact]
    public void DontDestroyLoaderCreatesItsPrefabsOnceAndKeepsThem()
    {
        var prefab = new GameObject("Music", false) { isTemplate = true };
        prefab.AddComponent<AudioSource>();
        GameObject loader = Off("Loader");
        loader.AddComponent<DontDestroyLoader>().prefabs = new[] { prefab };
        loader.SetActive(true);
        // The scene load keeps the music instance. The second loader finds the static loaded flag
        // set and creates nothing more, and both loader objects end up destroyed.
        SceneManager.LoadScene("Level1");
        GameObject again = Off("Loader");
        again.AddComponent<DontDestroyLoader>().prefabs = new[] { prefab };
        again.SetActive(true);
        Engine.RunFrames(1);

        AudioSource music = Assert.Single(Object.FindObjectsOfType<AudioSource>());
        Assert.Equal("Music", music.name);
        Assert.False(loader);
        Assert.False(again);
    }

    [Fact]
    public void EditorHintIsSingleAndSurvivesSceneLoads()
    {
        // Adding the component makes it the instance; after a scene load the same object still
        // exists and no second one has been made.
        var hint = new GameObject("EditorHint").AddComponent<EditorHint>();
        Assert.Same(hint, EditorHint.Instance);
        SceneManager.LoadScene("Level1");

        Assert.True(hint);
        Assert.Same(hint, EditorHint.Instance);
        Assert.Single(Object.FindObjectsOfType<EditorHint>());
    }

    [Fact]
    public void SingleMonoCreatesTheMissingInstanceOnceUnderManager()
    {
        // Reading Instance with none present creates one under an object named Manager, and a
        // second read returns the same object.
        EditorHint made = EditorHint.Instance;

        Assert.Equal("Manager", made.transform.parent.name);
        Assert.Same(made, EditorHint.Instance);
        Assert.Single(Object.FindObjectsOfType<EditorHint>());
    }
}
