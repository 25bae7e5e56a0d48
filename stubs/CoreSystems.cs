// Stand-in for the Unity engine's Time, Input, Screen, Application, SceneManager, Debug and the
// script attributes. The host (or a test) sets the screen size and a frame's input before running it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        private static float frameDelta;
        internal static bool inFixedStep;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This is host-advanced frame time in this stub, unlike Unity, where it is real elapsed
        /// time and also moves within a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : frameDelta; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            frameDelta = dt * timeScale;
            time += frameDelta;
        }

        internal static void Reset()
        {
            time = unscaledTime = unscaledDeltaTime = frameDelta = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    /// <summary>
    /// A frame's input: what the host pressed or released before the frame is "down"/"up" for that
    /// frame only; held keys and buttons stay held until released.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttonsDown = new HashSet<int>();
        private static readonly HashSet<int> buttonsHeld = new HashSet<int>();
        private static readonly HashSet<int> buttonsUp = new HashSet<int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set reads as 0 in this stub, unlike Unity, which throws an
            // ArgumentException for an axis not set up in the input settings.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        /// <summary>Host: the key goes down in the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>Host: the button goes down in the next frame and stays held.</summary>
        public static void PressMouse(int button) { buttonsDown.Add(button); buttonsHeld.Add(button); }

        /// <summary>Host: the held button goes up in the next frame.</summary>
        public static void ReleaseMouse(int button) { buttonsHeld.Remove(button); buttonsUp.Add(button); }

        /// <summary>Host: an axis value, kept until changed.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            buttonsHeld.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>
        /// The fullscreen argument is ignored in this stub; Unity applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>Saved settings, kept in memory for the program's run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        private static string data;

        /// <summary>The folder beside the running program unless set.</summary>
        public static string dataPath
        {
            get { return data ?? AppContext.BaseDirectory.TrimEnd('/', '\\'); }
            set { data = value; }
        }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Log(string message, LogType type)
        {
            // The stack trace is always empty in this stub; Unity can pass the real one.
            logMessageReceived?.Invoke(message, "", type);
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write(exception, LogType.Exception);
        }

        private static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(text);
            Application.Log(text, type);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute
    {
    }

    public sealed class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// The limits are dropped in this stub; Unity keeps them in the attribute's min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active = new Scene { name = "SampleScene" };

        public static Scene GetActiveScene()
        {
            return active;
        }

        private static string pending;

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad and makes that scene active: at once
        /// for the host, at the end of the frame when a script asks during one.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // Any name is accepted and loaded in this stub, unlike Unity, which logs an error and
            // loads nothing for a scene not in the build.
            pending = sceneName;
            if (!Engine.InFrame)
            {
                LoadPending();
            }
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList())
            {
                Engine.DestroyNow(go);
            }
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset()
        {
            pending = null;
            active = new Scene { name = "SampleScene" };
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
