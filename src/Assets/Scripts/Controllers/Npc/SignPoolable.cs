/*
 * Drives one pooled floating sign sprite. Init caches the sprite's animator, starting local
 * position and tween settings, which are read by name from TweenHelper components on the parent.
 * StartAnimation runs only while IsFree is set. It plays the clip named after the sign type and
 * starts three HOTween tweens: a rise, an alpha fade and a grow. When the rise completes, the
 * sprite is reset, hidden and marked free for reuse.
 */
using System.Linq;
using Assets.Scripts.Controllers.Engine;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class SignPoolable
    {
        private tk2dBaseSprite _clip;
        private Transform _parentCache;
        private tk2dSpriteAnimator _animator;
        private Vector3 _posCache;
        private TweenHelper _positionTw;
        private TweenHelper _scaleTw;
        private TweenHelper _colorAlphaTw;

        /// <summary>
        /// The pool can reuse this instance only while this is true; StartAnimation clears it and
        /// the rise tween's completion sets it again.
        /// </summary>
        public bool IsFree = true;

        public void Init(tk2dBaseSprite clip)
        {
            _clip = clip;
            _animator = clip.GetComponent<tk2dSpriteAnimator>();
            // This starting position is restored both when an animation starts and when it ends,
            // so repeated plays begin from the same point.
            _posCache = _clip.gameObject.transform.localPosition;
            _parentCache = clip.transform.parent.transform;
            _clip.gameObject.SetActive(false);
            var signData = clip.transform.parent.GetComponents<TweenHelper>().ToList();
            _positionTw = TweenHelper.GetData(signData, "Position");
            _colorAlphaTw = TweenHelper.GetData(signData, "ColorAlpha");
            _scaleTw = TweenHelper.GetData(signData, "SignScale");
        }

        public GameObject GetClip()
        {
            return _clip.gameObject;
        }

        /// <summary>
        /// A call made while the sprite is busy is ignored, so that sign is dropped rather than
        /// queued.
        /// </summary>
        public void StartAnimation(SignBase.StateAnimationTypeE name)
        {
            if (!IsFree) return;
            if (IsFree)
            {
                _clip.gameObject.SetActive(true);
                IsFree = false;
                _clip.gameObject.transform.localPosition = _posCache;
                _clip.gameObject.transform.rotation = Quaternion.identity;
                _animator.Play(name.ToString());
                _clip.color = new Color(_clip.color.r, _clip.color.g, _clip.color.b, 1);
                // Starts at quarter scale and grows to the x and y of the SignScale TweenHelper's
                // TweenVar over 1 second.
                _clip.scale = new Vector3(0.25f, 0.25f, _clip.scale.z);
                // The rise moves the sprite 15 units up over 1 second with an elastic ease. Its
                // completion callback alone frees the sprite, so this tween sets how long the
                // instance stays busy.
                Holoville.HOTween.HOTween.To(_clip.gameObject.transform, 1f,
                    new Holoville.HOTween.TweenParms()
                        .Prop("localPosition", new Vector3(_clip.gameObject.transform.localPosition.x,
                            _clip.gameObject.transform.localPosition.y + 15,
                            _clip.gameObject.transform.localPosition.z))
                        .Ease(Holoville.HOTween.EaseType.EaseOutElastic).OnComplete(() =>
                        {
                            _clip.gameObject.transform.localPosition = _posCache;
                            _clip.gameObject.SetActive(false);
                            IsFree = true;
                        }));//End To
                // The fade length comes from the ColorAlpha TweenHelper, not the fixed 1 second
                // used by the other tweens.
                Holoville.HOTween.HOTween.To(_clip, _colorAlphaTw.Duration,
                    new Holoville.HOTween.TweenParms().Prop("color", new Color(_clip.color.r, _clip.color.g, _clip.color.b, 0))
                        .Ease(Holoville.HOTween.EaseType.EaseInQuad));//End To
                Holoville.HOTween.HOTween.To(_clip, 1f,
                    new Holoville.HOTween.TweenParms().Prop("scale",
                            new Vector3(_scaleTw.TweenVar.x,
                                _scaleTw.TweenVar.y, _clip.scale.z))
                                .Ease(Holoville.HOTween.EaseType.EaseOutQuart));//End To
            }
        }

        public void Destruct()
        {
            _clip = null;
            _animator = null;
        }
    }
}
