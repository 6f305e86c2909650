// Stand-in for the Unity engine (UnityEngine): audio, animator and particle components; they keep their state and play nothing.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

    public class AudioListener : Behaviour
    {
        // Nothing is heard, so the spectrum is silence.
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
    }

    public class AudioSource : Behaviour
    {
        float _volume = 1f, _started, _pausedAt = -1f;
        bool _playing;

        public AudioClip clip;
        public bool loop;
        public float spatialBlend;
        public float dopplerLevel = 1f;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public float volume { get { return _volume; } set { _volume = Math.Min(Math.Max(value, 0f), 1f); } }

        // Playing from Play until Stop (a pause holds it); a clip with a known length ends after it has run unless it loops.
        public bool isPlaying
        {
            get
            {
                if (!_playing || _pausedAt >= 0) return false;
                if (!loop && clip != null && clip.length > 0 && Time.time - _started >= clip.length) _playing = false;
                return _playing;
            }
        }

        public void Play() { _playing = true; _pausedAt = -1f; _started = Time.time; }
        public void Stop() { _playing = false; _pausedAt = -1f; }
        public void Pause() { if (_playing && _pausedAt < 0) _pausedAt = Time.time; }

        // As Unity does: a temporary "One shot audio" object plays the clip and goes away when it has run.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            if (clip == null) return;
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var src = go.AddComponent<AudioSource>();
            src.clip = clip; src.volume = volume; src.spatialBlend = 1f;
            src.Play();
            Object.Destroy(go, clip.length);
        }
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, int> _ints = new System.Collections.Generic.Dictionary<string, int>();
        public float speed = 1f;

        public void SetInteger(string name, int value) { _ints[name] = value; }
        // Leaves recorder playback mode; nothing is recorded here.
        public void StopPlayback() { }
        // Rebinding sets the controller's parameters back to their defaults.
        public void Rebind() { _ints.Clear(); }
    }

    public class ParticleSystem : Component
    {
        MinMaxGradient _colorOverLifetime = new MinMaxGradient(new Color(1, 1, 1, 1));
        bool _colorOverLifetimeEnabled;
        bool _playing;
        public bool isPlaying { get { return _playing; } }

        public void Play(bool withChildren = true) { _playing = true; }
        public void Stop(bool withChildren = true) { _playing = false; }

        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

        // A view on its system, as in Unity: writes through a copy of the struct still reach the system.
        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem _ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get { return _ps._colorOverLifetimeEnabled; } set { _ps._colorOverLifetimeEnabled = value; } }
            public MinMaxGradient color { get { return _ps._colorOverLifetime; } set { _ps._colorOverLifetime = value; } }
        }

        public struct MinMaxGradient
        {
            public Gradient gradient;
            public Color color;
            public MinMaxGradient(Gradient gradient) { this.gradient = gradient; color = new Color(1, 1, 1, 1); }
            public MinMaxGradient(Color color) { gradient = null; this.color = color; }
            public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }
}
