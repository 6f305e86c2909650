// Stand-in for HOTween (Holoville.HOTween): Sequence, tweens placed on one timeline and played in turn.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class Sequence : ABSTweenComponent
    {
        sealed class Part { internal float start; internal ABSTweenComponent comp; }

        readonly List<Part> parts = new List<Part>(); // ordered by start time, then by insertion

        public Sequence() : this(null) { }

        public Sequence(SequenceParms p_parms)
        {
            paused = true; // sequences wait for Play or Restart
            if (p_parms != null) onComplete = p_parms.onComplete;
            HOTween.Add(this);
        }

        internal override float Total
        {
            get
            {
                float d = 0f;
                foreach (var p in parts) d = Math.Max(d, p.start + p.comp.Total);
                return d;
            }
        }

        /// <summary>Adds a tween after everything already in the sequence; returns the new duration.</summary>
        public float Append(ABSTweenComponent p_twMember) { return Insert(Total, p_twMember); }

        /// <summary>Places a tween at a time of the sequence; it no longer runs on its own.</summary>
        public float Insert(float p_time, ABSTweenComponent p_twMember)
        {
            if (p_twMember == null) return Total;
            HOTween.Remove(p_twMember);
            p_twMember.contained = true;
            var part = new Part { start = p_time + p_twMember.delay, comp = p_twMember };
            int i = parts.FindIndex(x => x.start > part.start);
            parts.Insert(i < 0 ? parts.Count : i, part);
            return Total;
        }

        /// <summary>Reads every part's start values in turn, each part starting from where the previous
        /// ones end (parts on one property chain), then puts them all back at their start.</summary>
        internal override void Init()
        {
            foreach (var p in parts)
            {
                if (p.comp.killed) continue;
                if (!p.comp.initialized) { p.comp.initialized = true; if (!p.comp.Guard(p.comp.Init)) continue; }
                var c = p.comp;
                c.Guard(() => c.Apply(c.EndTime));
            }
            for (int i = parts.Count - 1; i >= 0; i--)
            {
                var c = parts[i].comp;
                if (!c.killed) c.Guard(() => c.Apply(0f));
            }
        }

        /// <summary>Runs the parts whose place has been reached; those already ended stay at their end.</summary>
        internal override void Apply(float t)
        {
            foreach (var p in parts.ToArray())
            {
                float local = t - p.start;
                if (p.comp.killed || local < 0f || (p.comp.isComplete && local >= p.comp.Total)) continue;
                p.comp.Advance(local);
            }
        }

        internal override void Rewind()
        {
            for (int i = parts.Count - 1; i >= 0; i--)
                if (!parts[i].comp.killed && parts[i].comp.initialized) parts[i].comp.Rewind();
            time = 0f; isComplete = false; started = false;
        }

        public override void Kill()
        {
            base.Kill();
            foreach (var p in parts) p.comp.killed = true;
        }
    }
}
