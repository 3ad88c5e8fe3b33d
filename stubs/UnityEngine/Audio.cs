// Stand-in for the Unity engine, which is not rebuilt: no sound is heard; a source counts as
// playing until its clip's length has run.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Only the name and length are used; channels and stream are ignored and no samples exist,
        /// while Unity's clip holds lengthSamples of audio data.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [SerializeField] private float volumeLevel = 1;
        private float playingUntil, oneShotUntil, pausedLeft;

        public float volume
        {
            get => volumeLevel;
            set => volumeLevel = Mathf.Clamp(value, 0, 1);
        }

        public bool isPlaying => Time.time < Math.Max(playingUntil, oneShotUntil);

        public void Play()
        {
            if (clip == null) return;
            playingUntil = Time.time + (pausedLeft > 0 ? pausedLeft : clip.length);
            pausedLeft = 0;
        }

        public void Pause()
        {
            pausedLeft = Math.Max(0, playingUntil - Time.time);
            playingUntil = 0;
        }

        public void Stop()
        {
            playingUntil = oneShotUntil = pausedLeft = 0;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) oneShotUntil = Math.Max(oneShotUntil, Time.time + oneShot.length);
        }
    }
}
