/*
 * Keeps a map icon's clip on screen over a world-space anchor and animates it in and out.
 * UpdatePosition projects the anchor through one camera into the other camera's space. Show scales
 * the clip with tweens, and Destruct destroys the clip and drops every reference.
 */
using UnityEngine;
using Holoville.HOTween;

namespace Assets.Scripts.WorldMap
{
    public class WorldIconBase
    {
        public Transform ClipCachedTransf;
        public Transform PosCachedTransf;

        public GameObject Clip;

        private bool _isShow;

        /// <summary>
        /// Goes from the anchor's world position to screen coordinates in the tk2d camera, then
        /// back to a world point in the NGUI camera, so the clip lines up over the anchor; z is
        /// zeroed to keep the clip on the UI plane.
        /// </summary>
        public virtual void UpdatePosition(Camera cameraTk2d, Camera cameraNgui)
        {
            Vector3 worldPos = PosCachedTransf.position;

            Vector3 screenPos = cameraTk2d.WorldToScreenPoint(worldPos);

            Vector3 nguiPos = cameraNgui.ScreenToWorldPoint(screenPos);
            nguiPos.z = 0;

            ClipCachedTransf.position = nguiPos;
        }

        public void Scale(float scale)
        {   
            
        }

        public bool GetIsShow()
        {
            return _isShow;
        }
        public void Show(bool state)
        {
            // Repeated calls with the current state return early, so a running tween is not
            // restarted.
            if(_isShow == state)
            {
                return;
            }

            _isShow = state;

            if (!state)
            {
                Clip.transform.localScale = Vector3.one;
                // Killing tweens on the transform first stops an earlier show or hide tween from
                // fighting the new one.
                HOTween.Kill(Clip.transform);
                HOTween.To(Clip.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(0,0,0)).Ease(EaseType.Linear));
            }
            else
            {
                Clip.transform.localScale = Vector3.zero;
                HOTween.Kill(Clip.transform);
                HOTween.To(Clip.transform, 1f, new TweenParms().Prop("localScale", new Vector3(1.3f, 1.3f, 1.3f)).Ease(EaseType.EaseOutElastic));

            }
        }

        public virtual void Destruct()
        {
            GameObject.Destroy(Clip);

            ClipCachedTransf = null;
            PosCachedTransf = null;
            Clip = null;
        }

    }
}
