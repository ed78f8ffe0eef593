// Stand-in for UnityEngine's built-in components and assets: AudioSource, AudioClip, Sprite,
// SpriteRenderer, Collider2D, CanvasGroup, Animator (no Unity here).
using System.Collections.Generic;

namespace UnityEngine
{
    // Nothing is heard: each sound played is printed ("sound: CLIP", " (muted)" at volume 0).
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;

        public void Play() { PlayOneShot(clip); }

        public void Stop() { } // nothing is playing to stop

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
                Host.Print("sound: " + clip.name + (volume == 0 ? " (muted)" : ""));
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
    }

    public class Collider2D : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    // Play(state) starts the state's timed events (added by the host with AddEvent); each calls
    // its method by name on this GameObject, as Unity's animation events do.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, List<(float time, string method)>> m_events = new Dictionary<string, List<(float, string)>>();
        private string m_state;
        private double m_start;
        private int m_next;

        public void Play(string stateName)
        {
            m_state = stateName;
            m_start = Host.s_time;
            m_next = 0;
        }

        // Host side: at `time` scaled seconds after Play(state), `method` is sent to the object.
        public void AddEvent(string state, float time, string method)
        {
            if (!m_events.ContainsKey(state))
                m_events[state] = new List<(float, string)>();
            m_events[state].Add((time, method));
            m_events[state].Sort();
        }

        internal void Tick()
        {
            while (enabled && gameObject.activeInHierarchy && m_state != null && m_events.TryGetValue(m_state, out var list)
                && m_next < list.Count && Host.s_time - m_start >= list[m_next].time)
            {
                gameObject.SendMessage(list[m_next++].method);
            }
        }
    }
}
