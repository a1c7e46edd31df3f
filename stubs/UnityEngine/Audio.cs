// Stand-in for Unity's AudioSource, AudioClip, AudioListener and legacy Animation (silent; nothing moves).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing and prints nothing; isPlaying is true from Play until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>Unity's animation event: calls functionName on the animated object's scripts at time seconds.</summary>
    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        /// <summary>Seconds; at least the time of the last event.</summary>
        public float length;

        public void AddEvent(AnimationEvent evt)
        {
            int i = events.FindIndex(e => e.time > evt.time);
            events.Insert(i < 0 ? events.Count : i, evt);
            if (evt.time > length) length = evt.time;
        }
    }

    /// <summary>
    /// Play(name) always answers true. A clip the host added with AddClip(clip, name) plays for clip.length
    /// seconds and fires its events on the way (by SendMessage to this object); an unknown name ends at once.
    /// </summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip current;
        double startedAt;
        int fired;

        public bool isPlaying { get; private set; }

        public void AddClip(AnimationClip clip, string newName) { clip.name = newName; clips[newName] = clip; }

        public bool Play(string animation)
        {
            clips.TryGetValue(animation, out current);
            startedAt = Host.clock;
            fired = 0;
            isPlaying = true;
            return true;
        }

        /// <summary>Once a frame after coroutines: due events fire, finished clips stop.</summary>
        internal static void Advance()
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.Live) continue;
                foreach (Component c in go.components.ToArray())
                {
                    var a = c as Animation;
                    if (a == null || !a.isPlaying || !a.enabled) continue;
                    double started = a.startedAt, elapsed = Host.clock - started;
                    AnimationClip clip = a.current;
                    while (clip != null && a.startedAt == started && a.fired < clip.events.Count && clip.events[a.fired].time <= elapsed + 1e-6)
                        go.SendMessage(clip.events[a.fired++].functionName);
                    if (a.startedAt == started && (clip == null || elapsed >= clip.length - 1e-6)) a.isPlaying = false;
                }
            }
        }
    }
}
