/*
 * Animates a menu background: a coloured light flashes in and out at random intervals and a Time
 * child blinks on and off. Start finds the children, clears the shared timer list and starts two
 * separate loops. The light loop goes from Animate to ShowLight, which waits a random delay, then
 * a 5-frame FadeIn, then HideLight's longer random FadeOut, whose callback calls Animate again.
 * The time loop alternates TimeShow and TimeHide through timers with a count of 30. Timers are
 * TimerCustom objects advanced in FixedUpdate, and setting CanPlay to false blocks new timers,
 * stops ticking the existing ones and lets both loops end.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Npc;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;


namespace Assets.Scripts.Controllers.Game
{
    public class MenuBgAnimator : MonoBehaviour
    {
        private GameObject _lights;

        private GameObject _lightWindow;
        private tk2dSprite _lightWindowSprite;

        private GameObject _lightFog;
        private tk2dSprite _lightFogSprite;

        private GameObject _time;

        public bool CanPlay;

        /// <summary>
        /// A random one of these colours is chosen for each flash.
        /// </summary>
        private readonly Color[] _lightColors = new Color[]
        {
            new Color32(0xDA, 0x89, 0xF8, 0xFF),
            new Color32(0x68, 0xF9, 0xCD, 0xFF),
            new Color32(0x08, 0xD9, 0xF2, 0xFF)
        };

        /// <summary>
        /// Alpha the light reaches when fully shown; FadeOut starts each hide from this value.
        /// </summary>
        private static float maxAlpha= 0.75f;

        /// <summary>
        /// Static, so it is shared by every MenuBgAnimator; Start clears it, which drops timers
        /// left by an earlier instance.
        /// </summary>
        private static readonly List<TimerCustom> TimerList = new List<TimerCustom>();
        private static bool _completed;

        // Use this for initialization
        void Start()
        {
            _lights = GameObjectManager.GOManager.GetChildByName(gameObject, "Lights");

            _lightWindow = GameObjectManager.GOManager.GetChildByName(_lights, "WindowLight");
            _lightWindowSprite = _lightWindow.GetComponent<tk2dSprite>();

            _lightFog = GameObjectManager.GOManager.GetChildByName(_lights, "Fog");
            _lightFogSprite = _lightFog.GetComponent<tk2dSprite>();

            _lights.SetActive(false);

            _time = GameObjectManager.GOManager.GetChildByName(gameObject, "Time");
            
            TimerList.Clear();
            CanPlay = true;

            TimeShow();
            Animate(); 
        }

        private void Animate()
        {
            if (!CanPlay)
            {
                return;
            }
            SwitchColor();
            ShowLight();
        }

        private void ShowLight()
        {
            const int lightFadeInFrame = 5;
            // Unity's integer Range excludes its maximum, so the delay count is 250 to 499.
            var randDelay = UnityEngine.Random.Range(250, 500);
            if (_lights != null)
            {
                _lights.SetActive(false);
                AddTimer(randDelay, () => 
                {
                    // Checked again because CanPlay may have been turned off while the delay ran.
                    if (CanPlay)
                    {
                        FadeIn(_lights, lightFadeInFrame, 0, HideLight);
                    }
                });
            }
        }

        private void HideLight()
        {
            // 30 to 74, since the upper bound is excluded.
            var randFrame = UnityEngine.Random.Range(30, 75);
            FadeOut(_lights, randFrame, 0, Animate);
        }

        private void SwitchColor()
        {
            // Range(0, Length) gives an index from 0 to 2, each colour equally likely.
            var color = _lightColors[UnityEngine.Random.Range(0, _lightColors.Length)];
            _lightWindowSprite.color = color;
            _lightFogSprite.color = color;
        }

        private void TimeShow()
        {
            if (CanPlay)
            {
                AddTimer(30, () => 
                {
                    _time.SetActive(true);
                    TimeHide();
                });
            }
        }

        private void TimeHide()
        {
            if (CanPlay)
            {
                AddTimer(30, () => 
                {
                    _time.SetActive(false);
                    TimeShow();
                });
            }
        }

        public static void FadeIn(GameObject pict, int frame, int delay, Action onFadeIn)
        {
            // Any exception during setup is caught and ignored; the callback then never runs, so
            // the loop that passed it stops.
            try
            {
                var alpha = new Alpha(pict);
                alpha.SetAlpha(0.0);
                if (pict != null)
                {
                    pict.SetActive(true);
                }
                // The Alpha starts at 0 and is handed maxAlpha through its FadeOut call; onFadeIn
                // runs before the Alpha is destroyed.
                alpha.OnFadeOut = () =>
                {
                    if (onFadeIn != null)
                    {
                        onFadeIn();
                    }
                    alpha.Destruct();
                };
                alpha.FadeOut(maxAlpha, frame, delay);
            }
            catch
            {
            }
        }

        public static void FadeOut(GameObject pict, int frame, int delay, Action onFadeOut)
        {
            try
            {
                var alpha = new Alpha(pict);
                alpha.SetAlpha(maxAlpha);
                pict.SetActive(true);
                alpha.OnFadeOut = () =>
                {
                    if (pict != null)
                    {
                        pict.SetActive(false);
                    }
                    if (onFadeOut != null)
                    {
                        onFadeOut();
                    }
                    alpha.Destruct();
                };
                alpha.FadeOut(0.0, frame, delay);
            }
            catch
            {
            }
        }

        public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            if (CanPlay)
            {
                // A count of 0 runs the callback at once and creates no timer.
                if (cnt==0)
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                    _completed = true;
                    return;
                }
                var item = new TimerCustom();
                item.InitTimer(cnt, () =>
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
					_completed = true;
                }, nullAfterComplete);
                TimerList.Add(item);

            }
        }
        public void FixedUpdate()
        {
            if (CanPlay)
            {
                // An index loop reads Count on each pass, so a callback that adds a timer during
                // ProcessTimer appends it safely, and it is processed in the same pass.
                for (var t = 0; t < TimerList.Count; t++)
                {
                    TimerList[t].ProcessTimer();
                }
            }
        }

    }
}
