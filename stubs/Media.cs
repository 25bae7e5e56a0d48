// Stand-in for the Unity engine's sound, animation and particle components (UnityEngine.AudioSource,
// AudioClip, Animator, ParticleSystem): only what src/ calls. Nothing is heard or drawn; the state
// the scripts set is kept (what plays and until when, animator parameters, particle play state).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private AudioClip()
        {
        }

        /// <summary>Seconds.</summary>
        public float length { get; private set; }

        /// <summary>Length from the RIFF/WAVE header: data bytes / byte rate.</summary>
        internal static AudioClip FromWav(byte[] data, string name)
        {
            int byteRate = 0, dataBytes = 0;
            for (int at = 12; at + 8 <= data.Length;)
            {
                string id = Encoding.ASCII.GetString(data, at, 4);
                int size = BitConverter.ToInt32(data, at + 4);
                if (id == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(data, at + 16);
                }
                else if (id == "data")
                {
                    dataBytes = size;
                }
                at += 8 + size + (size & 1);
            }
            return new AudioClip { name = name, length = byteRate > 0 ? (float)dataBytes / byteRate : 0f };
        }
    }

    /// <summary>Plays in real time: a clip counts as playing until its length has passed.</summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] private float playingUntil = -1f;
        [NonSerialized] private float oneShotsUntil = -1f;

        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying
        {
            get { return Time.realtimeSinceStartup < Math.Max(playingUntil, oneShotsUntil); }
        }

        public void Play()
        {
            playingUntil = clip == null ? -1f : Time.realtimeSinceStartup + clip.length;
        }

        public void Stop()
        {
            playingUntil = -1f;
        }

        /// <summary>Plays the clip once on top of whatever plays; Stop does not end it.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            oneShotsUntil = Math.Max(oneShotsUntil, Time.realtimeSinceStartup + clip.length);
        }
    }

    /// <summary>Holds the parameters the scripts set; no animation runs.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }

        public void Play(int stateNameHash)
        {
        }
    }

    /// <summary>Plays, pauses and stops; no particles are made.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] private bool playing;
        [NonSerialized] internal float time;

        public bool isPlaying
        {
            get { return playing; }
        }

        /// <summary>This system and the ones below it (on active objects) start playing.</summary>
        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.playing = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.playing = false;
            }
        }

        /// <summary>Moves the system on by t seconds, then pauses it: with no particles, only the pause shows.</summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.playing = false;
                system.time = (restart ? 0f : system.time) + t;
            }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }
    }
}
