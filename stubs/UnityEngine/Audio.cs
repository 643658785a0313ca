// Stand-in for the Unity engine: audio clips with a length, and sources that play them in unscaled time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        /// <summary>Every clip started by Play or PlayOneShot, in order: what was played.</summary>
        public List<AudioClip> played = new List<AudioClip>();
        bool playing, paused;
        float playedFor;

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            if (clip == null) return;
            played.Add(clip);
            (playing, paused, playedFor) = (true, false, 0);
        }

        public void Stop() => playing = false;
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public void PlayOneShot(AudioClip oneShot) => played.Add(oneShot);

        // A clip that does not loop stops once its length has played.
        internal void Advance(float unscaledDelta)
        {
            if (!isPlaying) return;
            playedFor += unscaledDelta;
            if (!loop && playedFor >= clip.length) playing = false;
        }

        internal override Component CloneFor(GameObject owner)
        {
            var clone = (AudioSource)base.CloneFor(owner);
            clone.played = new List<AudioClip>();
            return clone;
        }
    }
}
