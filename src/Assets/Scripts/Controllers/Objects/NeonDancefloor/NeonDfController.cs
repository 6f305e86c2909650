/*
 * Drives a looping light show on the scene object named Dancefloor. Start finds it and passes it
 * to NeonDfBox, and each frame of the current NeonDfAnim is then drawn by NeonDfBox.ShowPattern,
 * which schedules the next frame through a TimerCustom. When the frames run out, the floor is
 * cleared and, after _secPerAnim, Animate picks the next animation: the one queued by SetAnimNext
 * or a random one. All state is static and the timers advance only in FixedUpdate, so StopAnim and
 * TurnOff steer the chain through _pauseAnim and the timer list.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Controllers.Objects.NeonDancefloor
{
    public class NeonDfController : MonoBehaviour
    {
        private static NeonDfAnim _preferAnim = null;     // ĺńëč ńĺňŕ location controller çŕěĺíčň íŕ ńëĺäóţůóţ ŕíčěŕöčţ
        private static NeonDfAnim _currAnim = null;       // ňĺęóůŕ˙ ŕíčěŕöč˙

        public void Start()
        {
            var assetRoot = GameObject.Find("AssetRoot");
            var level = assetRoot.GetChildByName("Level");

            var prefabsContainer = level.GetChildByName("UObjectsContainer");
            var objectsContainer = level.GetChildByName("Objects");

            var stContainer = prefabsContainer.GetChildByName("StaticZ");
            var dynContainer = prefabsContainer.GetChildByName("DynamicZ");

            // The static container is searched first; a Dancefloor under DynamicZ is used only
            // when StaticZ has none.
            var dancefloor = stContainer.GetChildByName("Dancefloor") ?? dynContainer.GetChildByName("Dancefloor");

            // With no dancefloor, no animation list is loaded and no timer is added, so nothing is
            // ever drawn.
            if (dancefloor == null)
                return;

            NeonDfBox.Init(dancefloor);

            _animAllList = NeonDfData.AllAnims();

            Animate();
        }

        /// <summary>
        /// This only queues the animation. It is used at the next Animate, after the current
        /// animation finishes its frames, and then only once and without a color switch.
        /// </summary>
        public static void SetAnimNext(NeonDfAnim anim)
        {
            Debug.Log("SetAnimNext");
            _preferAnim = anim;
        }

        //   Step 1
        public static void StopAnim(int frame, bool clear = true)
        {
            Debug.Log("StopAnim " + frame);
            _pauseAnim = true;

            if (clear)
                NeonDfBox.Clear();

            // Pausing drops the pending timers, so FinishPause is what restarts the frame chain.
            _timerList.Clear();
            // _frame is not reset, so after the delay the animation continues from the frame where
            // it stopped.
            AddTimer(frame, delegate { FinishPause(); });
        }
        private static void FinishPause()
        {
            Debug.Log("FinishPause");
            _pauseAnim = false;
            RunAnimation();
        }

        /// <summary>
        /// TurnOff(true) only sets the pause flag, so the next pending RunAnimation tick draws
        /// nothing and schedules nothing, which ends the chain.
        /// </summary>
        public static void TurnOff(bool act)
        {
            NeonDfBox.TurnOff();
            // TurnOff(false) drops the pending timers and restarts the frame chain from the
            // current frame.
            _pauseAnim = act;
            if (!act && _currAnim != null)
            {
                _timerList.Clear();
                RunAnimation();
            }
        }

        // Step 2
        private static int _secPerAnim = 200;
        private static void Animate()
        {
            if (_animAllList.Count == 0)
                return;

            if (_preferAnim == null)
            {
                GetRandomAnim();
            }
            else
            {
                _currAnim = _preferAnim;
                _preferAnim = null;
            }

            RunAnimation();
        }
        // Step 3
        private static void GetRandomAnim()
        {
            var colorsCount = 4;
            var color = UnityEngine.Random.Range(0, colorsCount);
            // Range with int arguments excludes the upper bound, so color is 0 to 3 and every list
            // index can be picked.
            _currAnim = _animAllList[UnityEngine.Random.Range(0, _animAllList.Count)].SwithColors(color);
        }

        private static List<NeonDfAnim> _animAllList = new List<NeonDfAnim>();
        private static bool _pauseAnim = false;
        private static int _frame = 0;
        private static bool _animFinish = false;

        // Step 4
        // Internal update
        private static void RunAnimation()
        {
            var arr = NeonDfData.Clear[0];

            if (!_pauseAnim)
            {
                // Example: with 3 frames, successive calls show frames 0, 1 and 2. The fourth call
                // finds _frame == 3, resets it, clears the floor and schedules Animate instead of
                // another frame.
                if (_frame >= _currAnim.FramesCount())
                {
                    _frame = 0;
                    _animFinish = true;
                    NeonDfBox.Clear();
                    AddTimer(_secPerAnim, delegate { Animate(); });  // Step 2
                }
                else
                {
                    arr = _currAnim[_frame];
                    _frame++;
                    _animFinish = false;
                }

                // Only the frame branch reschedules RunAnimation, so a paused call or a finished
                // animation adds no frame timer.
                if (!_animFinish)
                {
                    NeonDfBox.ShowPattern(arr);
                    AddTimer(_currAnim.Rate, delegate { RunAnimation(); });
                }
            }
        }


        // Utils

        private static List<TimerCustom> _timerList = new List<TimerCustom>();
        private static bool _completed = false;
        private static void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            var timer = new TimerCustom();

            timer.InitTimer(cnt, delegate
            {
                if (onComplete != null)
                    onComplete();

                _completed = true;
            }, nullAfterComplete);

            _timerList.Add(timer);
        }
        public void FixedUpdate()
        {
            // This indexed loop rereads Count, so callbacks can add timers during the pass without
            // the exception a foreach would throw, and timers added this way are processed in the
            // same pass.
            for (var i = 0; i < _timerList.Count; i++)
                _timerList[i].ProcessTimer();
        }
    }
}
