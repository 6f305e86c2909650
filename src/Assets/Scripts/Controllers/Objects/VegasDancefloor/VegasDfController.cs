/*
 * Plays random dance-floor animations with a pause between them. Start finds "VegasDancefloor"
 * under the level's static or dynamic container, disables its colliders, and hooks the "Normal"
 * child's animator. Each finished clip schedules a timer. FixedUpdate advances the timers, and a
 * completed timer plays a random clip, whose completion schedules the next one.
 */
using System;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;
using Random = System.Random;

namespace Assets.Scripts.Controllers.Objects.VegasDancefloor
{
    public class VegasDfController : MonoBehaviour
    {
        private GameObject _dancefloor;
        private tk2dSpriteAnimator _animator;
        enum VegasDancefloor
        {
            Normal, Spiral, Sectors, Dots
        }
        /// <summary>
        /// Passed to TimerCustom as its count. The unit is whatever TimerCustom counts in.
        /// </summary>
        public static int PausePerAnimation = 50;
        private bool _completed;
        private System.Collections.Generic.List<TimerCustom> _timerList = new System.Collections.Generic.List<TimerCustom>();

        // Use this for initialization
        void Start()
        {
            var assetRoot = GameObject.Find("AssetRoot");
            var level = assetRoot.GetChildByName("Level");
            var uo = level.GetChildByName("UObjectsContainer");
            // StaticZ is searched first, and DynamicZ only when that lookup returns null.
            _dancefloor = uo.GetChildByName("StaticZ").GetChildByName("VegasDancefloor") ??
                          uo.GetChildByName("DynamicZ").GetChildByName("VegasDancefloor");

            if (_dancefloor == null) return;
            var coll = _dancefloor.GetComponent<Collider>();
            if (coll != null) coll.enabled = false;
            var clip = _dancefloor.GetChildByName("Normal");
            _animator = clip.GetComponent<tk2dSpriteAnimator>();
            coll = clip.GetComponent<Collider>();
            if (coll != null) coll.enabled = false;
            _animator.playAutomatically = true;
            // Assigning the callback replaces any handler already set, and this callback drives
            // the whole loop.
            _animator.AnimationCompleted = HitCompleteDelegate;

        }

        private void HitCompleteDelegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
        {
            AddTimer(PausePerAnimation, RunNewAnimation);
        }

        private void RunNewAnimation()
        {
            // Integer Range(0, 4) excludes 4, so the result picks one of the four enum names. Each
            // name must match a clip on the animator.
            var animName = Enum.GetName(typeof(VegasDancefloor), UnityEngine.Random.Range(0, 4));
            _animator.Play(animName);
        }

        /// <summary>
        /// Each finished animation adds one timer to the list, and this class never removes any.
        /// </summary>
        private void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            var t = new TimerCustom();
            t.InitTimer(cnt, () =>
            {

                if (onComplete != null) onComplete();
                _completed = true;
            }, nullAfterComplete);

            _timerList.Add(t);
        }

        /// <summary>
        /// Advances every stored timer once per physics step.
        /// </summary>
        public void FixedUpdate()
        {
            for (var i = 0; i < _timerList.Count; i++)
            {
                _timerList[i].ProcessTimer();
            }
        }
    }
}
