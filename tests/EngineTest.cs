using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests that run the game's scripts: every test starts from an empty engine.
/// </summary>
public abstract class EngineTest : IDisposable
{
    private readonly string oldDataPath = Application.dataPath;
    private string copy;

    protected EngineTest()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Points the game at a copy of its resources, for a test that writes or changes them; the
    /// copy's folder (dataPath) is returned and deleted when the test ends.
    /// </summary>
    protected string CopyResources()
    {
        copy = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(Path.Combine(oldDataPath, "Resources"), "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(copy, Path.GetRelativePath(oldDataPath, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        Application.dataPath = copy;
        return copy;
    }

    /// <summary>Sets a static field, private ones too: a singleton's instance, to start without it.</summary>
    protected static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
    }

    /// <summary>Sets an instance field, private ones too, as a scene's saved values would.</summary>
    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        if (copy != null)
        {
            Application.dataPath = oldDataPath;
            Directory.Delete(copy, true);
        }
    }
}
