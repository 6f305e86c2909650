/*
 * Stores one named set of tween settings (duration, loop count, ease and loop type, and a vector
 * value) and finds an entry by name in a list.
 */
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Controllers.Engine
{
    public class TweenHelper : MonoBehaviour
    {
        /// <summary>
        /// Returns the first entry whose Name matches exactly, or null when none matches or the
        /// list is empty.
        /// </summary>
        public static TweenHelper GetData(List<TweenHelper> list, string name)
        {
            return list.FirstOrDefault(e => e.Name == name);
        }

        public string Name = "Default";
        public float Duration = 1f;
        public int LoopCount = 1;
        public EaseType EaseT;
        public LoopType LoopT;
        public Vector3 TweenVar = Vector3.zero;
    }
}
