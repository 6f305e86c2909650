/*
 * Animates one bar of the top hype display. While alive, the bar fades in and runs a random color
 * tween and a small height "breath" tween, each re-arming itself from its OnComplete and stopping
 * once _alive is false. ChangeHeigth spikes the bar up to a cap scaled by the constructor
 * coefficient and pauses breathing during the spike; the bar then drops back to 25 through Reset.
 */
using Assets.Scripts.Utilites.Addons;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Windows.FunBarWindow
{
    public class TopHupeBuble
    {
        private UISprite _sprite;
        private bool _alive;
        private bool _canBreath;

        /// <summary>
        /// Cap for ChangeHeigth, multiplied by the coefficient in the constructor: 1.5 gives 600
        /// and 0.001 gives 0.
        /// </summary>
        private int _maxHeight = 400;
        private float _heightCoef = 1;

        private float _colorDelay = 0.125f;
        private float _breathDelay = 0.075f;
        private int _breathHeight = 20;
        private float _heigthDelay = 0.25f;

        public TopHupeBuble(GameObject buble, float heightCoef = 1)
        {
            _sprite = buble.GetComponent<UISprite>();
            Height = 25;
            _heightCoef = heightCoef;
            _maxHeight = (int)(_heightCoef * _maxHeight);
            _alive = false;
            _canBreath = true;
        }

        public int Height { get; private set; }

        public void SetPositionX(int x)
        {
            _sprite.transform.localPosition = new Vector3(x, -25, 0);
        }

        public void SetAlive(bool alive)
        {
            _alive = alive;
            if (alive)
            {
                Show(true);
                BubleBreath();
                ChangeColor();
            }
            else
            {
                Reset();
                Show(false);
            }
        }

        public void ChangeColor()
        {
            if (! _alive)
            {
                return;
            }

            // Random hue at full saturation, brightness 0.9 and alpha 0.7; the tween carries that
            // alpha too, so it replaces the alpha of 1 that Show set.
            HSBColor c = new HSBColor(Random.Range(0f, 1f), 1f, 0.9f, 0.7f);
            Color color = HSBColor.ToColor(c);
            HOTween.To(_sprite, _colorDelay, new TweenParms().Prop("color", color)
                .Ease(EaseType.EaseOutSine).Delay(_colorDelay).OnComplete(ChangeColor));
        }

        private void Show(bool show)
        {
            Color color = _sprite.color;
            color.a = show ? 1 : 0;
            HOTween.To(_sprite, 0.25f, new TweenParms().Prop("color", color)
                .Ease(EaseType.EaseOutSine));
        }

        public void BubleBreath()
        {
            if(! _alive)
            {
                return;
            }
            // While a spike is tweening, breathing is retried after _breathDelay instead of
            // competing with the height tween.
            if(! _canBreath)
            {
                Core.FrameManager.FrameCreator.AddDelayedTask(BubleBreath, _breathDelay, "BubleBreath");
                return;
            }
            // Breath height is Height plus an integer offset from -20 to 19, since the int
            // Random.Range upper bound is exclusive.
            HOTween.To(_sprite, _breathDelay, new TweenParms()
                .Prop("height", Height + Random.Range(-_breathHeight, +_breathHeight))
                .Ease(EaseType.EaseOutQuad).OnComplete(BubleBreath));
        }

        public void ChangeHeigth(int heigth)
        {
            if (!_alive)
            {
                return;
            }
            Height = heigth;
            if (Height > _maxHeight)
            {
                Height = _maxHeight;
            }
            // On completion breathing resumes and Reset pulls the bar back to 25, so each spike is
            // a single pulse.
            HOTween.To(_sprite, Random.Range(0.1f, 0.25f), new TweenParms()
                .Prop("height", Height)
                .Ease(EaseType.EaseOutQuad).
                OnStart(() => _canBreath = false).
                OnComplete(() => { _canBreath = true; Reset(); }));
        }

        public void Reset()
        {
            Height = 25;
            HOTween.To(_sprite, Random.Range(0.15f, 0.35f), new TweenParms()
                .Prop("height", Height)
                .Ease(EaseType.EaseOutQuad));
        }
    }
}
