// Stand-in for HOTween (Holoville.HOTween): TweenParms and SequenceParms (the chained tween settings), EaseType and LoopType.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInCubic, EaseOutCubic,
        EaseInOutCubic, EaseOutQuart, EaseInQuint, EaseOutQuint, EaseInExpo, EaseOutExpo, EaseInOutExpo,
        EaseInCirc, EaseOutCirc, EaseOutElastic, EaseInBack, EaseOutBack, EaseInOutBack, EaseInBounce,
        EaseOutBounce, EaseInStrong
    }

    public enum LoopType { Restart, Yoyo, YoyoInverse }

    /// <summary>Settings of one tweener: the properties to move and how.</summary>
    public class TweenParms
    {
        internal sealed class PropSpec { internal string name; internal object value; internal bool relative; }

        internal readonly List<PropSpec> props = new List<PropSpec>();
        internal EaseType ease = EaseType.EaseOutQuad; // HOTween's default ease
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal string id;
        internal TweenDelegate.TweenCallback onStart, onUpdate, onComplete;

        public TweenParms Prop(string p_propName, object p_endVal) { return Prop(p_propName, p_endVal, false); }

        public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
        {
            props.Add(new PropSpec { name = p_propName, value = p_endVal, relative = p_isRelative });
            return this;
        }

        /// <summary>
        /// Only the ease type can be set. HOTween's other Ease overloads, which take extra values
        /// to shape the back and elastic curves, are absent, so EaseCurve always uses its fixed
        /// constants for those curves.
        /// </summary>
        public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
        public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
        public TweenParms Loops(int p_loops) { loops = p_loops; return this; }
        public TweenParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }
        public TweenParms Id(string p_id) { id = p_id; return this; }
        public TweenParms OnStart(TweenDelegate.TweenCallback p_function) { onStart = p_function; return this; }
        public TweenParms OnUpdate(TweenDelegate.TweenCallback p_function) { onUpdate = p_function; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
    }

    /// <summary>Settings of a sequence.</summary>
    public class SequenceParms
    {
        internal TweenDelegate.TweenCallback onComplete;

        public SequenceParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
    }
}
