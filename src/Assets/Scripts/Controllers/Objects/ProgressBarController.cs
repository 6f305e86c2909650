/*
 * Drives a ten-segment bar plus an animated sign icon. Init wires up the "Sign" and "Bar" children
 * and picks a colour set by bar type. Values arrive through ChangeValue, ChangeValue01 or
 * ChangeProgressPercentage. Each becomes a 0–100 percentage, is bucketed into a count of filled
 * segments, and the bar is repainted only when that count changes. MaxAvailableProgress limits how
 * many segments can show as active. When AlertOnZero is set and the game is in workshop play mode,
 * an empty bar starts looping scale and red tweens on the sign, which ResetAlert stops.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game;
using UnityEngine;
using Holoville.HOTween;
using System;

namespace Assets.Scripts.Controllers.Objects
{
    public class ProgressBarController : MonoBehaviour
    {
        private GameObject _clip;

        private tk2dSpriteAnimator _sign;

        private tk2dSprite[] _boxes = new tk2dSprite[10];

        private tk2dBaseSprite _signBase;

        private int _size = 10;

        private ProgressBarTypeE _type = ProgressBarTypeE.Small;

        private SignStatesE _state;

        public int ProgressPercentage;

        public float MaxVal;

        public float Val;

        /// <summary>
        /// Counts segments, not percent. ChangeMaxAvailableProgress stores a 0–1 fraction times 10,
        /// so the default of 100 leaves all ten segments available.
        /// </summary>
        public float MaxAvailableProgress = 100;

        public bool IgnoreMaxLimit;

        public bool AlertOnZero;

        /// <summary>
        /// Holds the last segment count drawn. It starts at -1, so the first
        /// ChangeProgressPercentage always repaints.
        /// </summary>
        private int _prevN = -1;

        private Color _activeColor;

        private Color _inactiveColor;

        private Color _lockedColor;

        private Color _ignoredColor;

        /// <summary>
        /// Holds the last clamped Val. It starts at 0, so a first ChangeValue of 0 returns without
        /// repainting.
        /// </summary>
        private float _cacheValue;

        private Sequence _seqAlert;

        private bool _isAlert;

        public Action<bool> OnActiveChange;

        /// <summary>
        /// Must run before the other methods, because it resolves the child objects they use. The
        /// Bar's children are read by index, so at least ten are needed, and their order sets the
        /// segment order. The closing ChangeProgressPercentage(0) paints the segments with the
        /// chosen colours.
        /// </summary>
        public void Init(ProgressBarTypeE type, bool alertOnZero = false)
        {
            _clip = gameObject;
            _type = type;
            AlertOnZero = alertOnZero;
            _sign =  GOManager.GetChildByName(_clip, "Sign").GetComponent<tk2dSpriteAnimator>();
            _signBase =  GOManager.GetChildByName(_clip, "Sign").GetComponent<tk2dBaseSprite>();
            _sign.gameObject.SetActive(false);

            var box = GOManager.GetChildByName(_clip, "Bar");
            var list = box.GetAllChilds();

            for (int i = 0; i < _size; i++)
            {
                _boxes[i] = list[i].GetComponent<tk2dSprite>();
                _boxes[i].color = _inactiveColor;
            }

            _isAlert = false;
            switch (_type)
            {
                case ProgressBarTypeE.Small:
                    _activeColor = new Color(0.4f, 0.675f, 0.935f);
                    _inactiveColor = new Color(0.9333f, 0.26f, 0.26f);
                    _lockedColor = new Color(1, 1, 1);
                    _ignoredColor = new Color(0.385f, 0.1f, 0.1f);
                    break;
                case ProgressBarTypeE.Big:
                    _activeColor = new Color(0, 0.84f, 0.455f);
                    _inactiveColor = new Color(0.003f, 0.267f, 0.157f);
                    _lockedColor = new Color(0.9333f, 0.26f, 0.26f);
                    _ignoredColor = new Color(0.385f, 0.1f, 0.1f);
                    break;
            }

            ChangeProgressPercentage(0);
        }

        public void SetActive(bool value)
        {
            _clip.SetActive(value);
            if (OnActiveChange != null)
                OnActiveChange(value);
        }

        /// <summary>
        /// Shows the sign and plays the clip whose name matches the enum value, for example "Food".
        /// A running alert is stopped only when progress is above 1 percent.
        /// </summary>
        public void ChangeState(SignStatesE state)
        {
            _state = state;

            _sign.gameObject.SetActive(true);

            if (ProgressPercentage > 1)
            {
                ResetAlert();
            }
            _sign.Play(_state.ToString());
        }

        /// <summary>
        /// The input is clamped and then truncated: 37.8 becomes 37, which gives 4 segments. The
        /// alert check runs on every call, even when the segment count does not change. ResetAlert
        /// is skipped while _sign is null.
        /// </summary>
        public void ChangeProgressPercentage(float progress)
        {
            ProgressPercentage = (int)Mathf.Clamp(progress, 0, 100);
            if (AlertOnZero && ProgressPercentage < 1 && GameController.Instance.IsWorkshopPlayMode)
            {
                AlertIcon();
            }
            else if (_sign != null)
            {
                ResetAlert();
            }
            int n = GetEdgeByPercentage(ProgressPercentage);
            if (n == _prevN)
            {
                return;
            }
            _prevN = n;

            VisualUpdate(n);
        }

        /// <summary>
        /// Maps 0 to 0, 1–9 to 1, 10–19 to 2, and so on up to 90–100 to 10. Any nonzero progress
        /// lights at least one segment, and 90 already fills the bar.
        /// </summary>
        private int GetEdgeByPercentage(float progress)
        {
            int result = 0;
            if (progress >= 90)
            {
                result = 10;
            }
            else if (progress >= 80)
            {
                result = 9;

            }
            else if (progress >= 70)
            {
                result = 8;
            }
            else if (progress >= 60)
            {
                result = 7;
            }
            else if (progress >= 50)
            {
                result = 6;
            }
            else if (progress >= 40)
            {
                result = 5;
            }
            else if (progress >= 30)
            {
                result = 4;
            }
            else if (progress >= 20)
            {
                result = 3;
            }
            else if (progress >= 10)
            { result = 2; }
            else if (progress > 0)
            {
                result = 1;
            }

            return result;
        }



        /// <summary>
        /// Inside the available range, segments below edge are active and the rest are inactive.
        /// Beyond MaxAvailableProgress, segments are locked. With IgnoreMaxLimit, those beyond the
        /// limit are locked when filled and ignored when past the edge. Example: edge 6, limit 4,
        /// IgnoreMaxLimit set gives 0–3 active, 4–5 locked and 6–9 ignored.
        /// </summary>
        private void VisualUpdate(int edge)
        {
            for (int i = 0; i < _size; i++)
            {
                if (!IgnoreMaxLimit)

                {
                    if (i < MaxAvailableProgress)
                    {
                        _boxes[i].color = i >= edge ? _inactiveColor : _activeColor;
                        continue;
                    }
                    _boxes[i].color = _lockedColor;
                    continue;
                }

                if (i < MaxAvailableProgress)
                {
                    _boxes[i].color = i >= edge ? _inactiveColor : _activeColor;
                    continue;

                }
                _boxes[i].color = i >= edge ? _ignoredColor : _lockedColor;
            }
        }

        /// <summary>
        /// Both tweens loop without end (Loops(-1)), yo-yoing scale to 1.2 and colour to red, until
        /// ResetAlert kills them.
        /// </summary>
        public void AlertIcon()
        {
            _isAlert = true;
            HOTween.To(_sign.gameObject.transform, 0.4f, 
                                 new TweenParms()
                                .Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f))
                                .Ease(EaseType.EaseInSine).Loops(-1, LoopType.YoyoInverse));
            HOTween.To(_signBase, 0.4f, new TweenParms()
                                 .Prop("color", Color.red)
                                .Ease(EaseType.EaseInSine)
                                .Loops(-1, LoopType.YoyoInverse));
        }

        /// <summary>
        /// After the tweens are killed, scale and colour are restored so the sign does not stay
        /// frozen mid-pulse.
        /// </summary>
        private void ResetAlert()
        {
            _isAlert = false;
            HOTween.Kill(_sign.gameObject.transform);
            HOTween.Kill(_signBase);
            _sign.gameObject.transform.localScale = Vector3.one;
            _signBase.color = Color.white;
        }

        public void SetMaxValue(float max)
        {
            MaxVal = max;
        }

        /// <summary>
        /// Takes a 0–1 fraction, so 0.7 allows 7 segments. It repaints with the last drawn count
        /// without recomputing the percentage.
        /// </summary>
        public void ChangeMaxAvailableProgress(float progress)
        {
            MaxAvailableProgress = Mathf.RoundToInt(progress * 10f);
            VisualUpdate(_prevN);
        }

        /// <summary>
        /// With decrease, the bar shows the share that remains. Example: Val 30 of MaxVal 120 gives
        /// 100 - 25 = 75 percent, which is 8 segments. Without decrease the same input gives 25
        /// percent, which is 3 segments.
        /// </summary>
        public void ChangeValue(float val, bool decrease = true)
        {
            Val = Mathf.Clamp(val, 0, MaxVal);
            if (Val == _cacheValue)
            {
                return;
            }
            _cacheValue = Val;
            if (decrease)
            {
                ChangeProgressPercentage(100 - Val / MaxVal * 100f);
                return;
            }
            ChangeProgressPercentage(Val / MaxVal * 100f);
        }

        /// <summary>
        /// Works like ChangeValue with MaxVal forced to 1, so val is a fraction. Example: 0.25 with
        /// decrease gives 75 percent.
        /// </summary>
        public void ChangeValue01(float val, bool decrease = true)
        {
            MaxVal = 1;
            Val = Mathf.Clamp(val, 0, 1);
            if (Val == _cacheValue)
            {
                return;
            }
            _cacheValue = Val;
            if (decrease)
            {
                ChangeProgressPercentage(100 - Val * 100f);
                return;
            }
            ChangeProgressPercentage(Val * 100f);
        }

        public enum ProgressBarTypeE
        {
            Small = 1,

            Big = 2
        }

        public enum SignStatesE
        {
            None = 0,

            Timer = 1,

            Food = 2,

            Light = 3,

            Efficiency = 30,
        }
    }
}
