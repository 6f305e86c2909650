// Stand-in for HOTween (Holoville.HOTween): the HOTween entry points and the hidden object whose Update runs every live tween.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        static readonly List<ABSTweenComponent> live = new List<ABSTweenComponent>();
        static HOTweenDriver driver;

        public static void Init(bool p_permanentInstance, bool p_renameInstanceToCountTweens, bool p_allowOverloading)
        {
            EnsureDriver();
        }

        /// <summary>Tweens the named fields or properties of the target from their current values to the given ones.</summary>
        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            return new Tweener(p_target, p_duration, p_parms ?? new TweenParms(), false);
        }

        /// <summary>Tweens from the given values to the current ones.</summary>
        public static Tweener From(object p_target, float p_duration, TweenParms p_parms)
        {
            return new Tweener(p_target, p_duration, p_parms ?? new TweenParms(), true);
        }

        /// <summary>Kills every tween and sequence; returns how many.</summary>
        public static int Kill()
        {
            var all = live.ToArray();
            foreach (var c in all) c.Kill();
            return all.Length;
        }

        /// <summary>Kills the running tweeners of this target where they are; returns how many.</summary>
        public static int Kill(object p_target)
        {
            int n = 0;
            foreach (var c in live.ToArray())
                if (c is Tweener t && ReferenceEquals(t.target, p_target)) { t.Kill(); n++; }
            return n;
        }

        /// <summary>Kills the tweeners and sequences with this id; returns how many.</summary>
        public static int Kill(string p_id)
        {
            int n = 0;
            foreach (var c in live.ToArray())
                if (c.id == p_id) { c.Kill(); n++; }
            return n;
        }

        internal static void Add(ABSTweenComponent c)
        {
            EnsureDriver();
            if (!live.Contains(c)) live.Add(c);
        }

        internal static void Remove(ABSTweenComponent c) { live.Remove(c); }

        internal static void Update(float dt)
        {
            foreach (var c in live.ToArray()) c.Tick(dt);
        }

        /// <summary>Makes the driver object on first use, and again if it was destroyed (its tweens go with it).</summary>
        static void EnsureDriver()
        {
            if (driver != null) return;
            if (!ReferenceEquals(driver, null)) live.Clear();
            var go = new GameObject("HOTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<HOTweenDriver>();
        }
    }

    /// <summary>Component of the "HOTween" object: advances every live tween each frame.</summary>
    internal sealed class HOTweenDriver : MonoBehaviour
    {
        private void Update() { HOTween.Update(Time.deltaTime); }
    }
}
