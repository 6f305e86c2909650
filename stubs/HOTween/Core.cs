// Stand-in for HOTween (Holoville.HOTween.Core): the callback delegates, the common base of tweeners and sequences, and the ease curves.
using System;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        /// <summary>
        /// Only the parameterless callback is here; HOTween also has TweenCallbackWParms, which
        /// passes a TweenEvent.
        /// </summary>
        public delegate void TweenCallback();
    }

    /// <summary>Timing, play state and callbacks shared by Tweener and Sequence. Time is the elapsed
    /// play time after the delay; Apply puts the animated values where that time says.</summary>
    public abstract class ABSTweenComponent
    {
        public string id;
        public bool autoKillOnComplete = true;
        public bool isComplete { get; internal set; }

        internal float delay, delayLeft, time;
        internal bool paused, killed, contained, initialized, started;
        internal TweenDelegate.TweenCallback onStart, onUpdate, onComplete;

        internal abstract float Total { get; }
        internal virtual float EndTime { get { return Total; } }
        internal abstract void Init();
        internal abstract void Apply(float t);
        internal abstract void Rewind();

        public void Play() { if (!killed) paused = false; }
        public void Pause() { if (!killed) paused = true; }

        public void Restart()
        {
            if (killed) return;
            Rewind();
            paused = false;
            delayLeft = delay;
            if (!contained) HOTween.Add(this);
        }

        public virtual void Kill()
        {
            killed = true;
            HOTween.Remove(this);
        }

        public void Complete()
        {
            if (killed || isComplete) return;
            Advance(EndTime);
            if (killed) return;
            if (!isComplete) { isComplete = true; Fire(onComplete); }
            if (isComplete && autoKillOnComplete && !contained && !killed) Kill();
        }

        /// <summary>One frame of a tween that runs on its own (not inside a sequence).</summary>
        internal void Tick(float dt)
        {
            if (killed || paused || isComplete) return;
            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > 0f) return;
                dt = -delayLeft;
                delayLeft = 0f;
            }
            Advance(time + dt);
            if (isComplete && autoKillOnComplete && !killed) Kill();
        }

        /// <summary>Moves to time t: start values on first use, OnStart, the values, OnUpdate, OnComplete.</summary>
        internal void Advance(float t)
        {
            if (killed) return;
            if (!initialized) { initialized = true; if (!Guard(Init)) return; }
            if (!started) { started = true; if (!Fire(onStart) || killed) return; }
            time = Math.Min(Math.Max(t, 0f), Total);
            if (!Guard(() => Apply(time)) || killed) return;
            if (!Fire(onUpdate) || killed) return;
            if (time >= Total && !isComplete) { isComplete = true; Fire(onComplete); }
        }

        internal bool Fire(TweenDelegate.TweenCallback cb)
        {
            if (cb == null) return true;
            return Guard(() => cb());
        }

        /// <summary>Runs a step; an exception is logged and ends the tween where it is.</summary>
        internal bool Guard(Action a)
        {
            try { a(); return true; }
            catch (Exception e)
            {
                if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
                Kill();
                return false;
            }
        }
    }

    /// <summary>Robert Penner's easing equations on a 0..1 time, giving a 0..1 (or overshooting) position.</summary>
    internal static class EaseCurve
    {
        const float PI = (float)Math.PI;

        internal static float Eval(EaseType e, float t)
        {
            switch (e)
            {
                case EaseType.Linear: return t;
                case EaseType.EaseInSine: return 1f - (float)Math.Cos(t * PI / 2f);
                case EaseType.EaseOutSine: return (float)Math.Sin(t * PI / 2f);
                case EaseType.EaseInOutSine: return -((float)Math.Cos(PI * t) - 1f) / 2f;
                case EaseType.EaseInQuad: return In(t, 2);
                case EaseType.EaseOutQuad: return Out(t, 2);
                case EaseType.EaseInCubic: return In(t, 3);
                case EaseType.EaseOutCubic: return Out(t, 3);
                case EaseType.EaseInOutCubic: return InOut(t, 3);
                case EaseType.EaseOutQuart: return Out(t, 4);
                case EaseType.EaseInQuint: case EaseType.EaseInStrong: return In(t, 5);
                case EaseType.EaseOutQuint: return Out(t, 5);
                case EaseType.EaseInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
                case EaseType.EaseOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case EaseType.EaseInOutExpo:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
                case EaseType.EaseInCirc: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
                case EaseType.EaseOutCirc: return (float)Math.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
                case EaseType.EaseInBack: return t * t * (2.70158f * t - 1.70158f);
                case EaseType.EaseOutBack: { float u = t - 1f; return 1f + u * u * (2.70158f * u + 1.70158f); }
                case EaseType.EaseInOutBack:
                    {
                        const float s = 1.70158f * 1.525f;
                        return t < 0.5f
                            ? (2f * t) * (2f * t) * ((s + 1f) * 2f * t - s) / 2f
                            : ((2f * t - 2f) * (2f * t - 2f) * ((s + 1f) * (2f * t - 2f) + s) + 2f) / 2f;
                    }
                case EaseType.EaseOutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3))) + 1f;
                case EaseType.EaseOutBounce: return Bounce(t);
                case EaseType.EaseInBounce: return 1f - Bounce(1f - t);
                default: return Out(t, 2);
            }
        }

        static float In(float t, int n) { return (float)Math.Pow(t, n); }
        static float Out(float t, int n) { return 1f - (float)Math.Pow(1f - t, n); }
        static float InOut(float t, int n)
        {
            return t < 0.5f ? (float)(Math.Pow(2, n - 1) * Math.Pow(t, n)) : 1f - (float)Math.Pow(-2f * t + 2f, n) / 2f;
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d; return n * t * t + 0.984375f;
        }
    }
}
