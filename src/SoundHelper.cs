/*
 * Each call loads the named clip from Resources and plays it with PlayOneShot, so sounds can
 * overlap rather than cut each other off; the four fixed-name methods only forward their clip name
 * to PlaySound.
 */
using UnityEngine;

/// <summary>
/// Plays the clip Sound/name once, on one AudioSource shared by all scenes.
/// </summary>
public static class SoundHelper
{
    private static AudioSource _source;

    public static void CatMeow()
    {
        PlaySound("CatMeow");
    }

    public static void Button()
    {
        PlaySound("Button");
    }

    public static void Bubble()
    {
        PlaySound("Bubble");
    }

    public static void InWater()
    {
        PlaySound("InWater");
    }

    public static void PlaySound(string name, float volume = 1f)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sound/" + name);
        // A clip that is not found returns silently, before any GameObject is made.
        if (clip == null)
        {
            return;
        }
        // The source is created on the first clip found, and DontDestroyOnLoad keeps it through
        // scene loads.
        if (_source == null)
        {
            GameObject go = new GameObject("SoundHelper");
            Object.DontDestroyOnLoad(go);
            _source = go.AddComponent<AudioSource>();
        }
        _source.PlayOneShot(clip, volume);
    }
}
