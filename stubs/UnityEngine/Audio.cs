// Stand-in for the Unity engine (headless): sound and legacy animation. Nothing is heard or moved:
// AudioSource.Play marks the source playing, Animation.Play marks the clip's state playing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public class AnimationState
    {
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float normalizedTime { get; set; }
        public float length { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // A clip not given by the host is a placeholder of 1 second.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in states.Values) if (state.enabled) return true;
                return false;
            }
        }

        // Plays this clip alone.
        public void Play(string name)
        {
            AnimationState playing = this[name];
            foreach (AnimationState state in states.Values) state.enabled = state == playing;
        }
    }
}
