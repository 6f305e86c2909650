/*
 * Drives a sign object whose children named UObjSign and Text hold a tk2d sprite animator and a
 * tk2d text mesh. Init caches those components and must run first. Before it, SetText, Play and
 * SetFrame silently do nothing, while SetActive, SetNameClip and SetLayer use the clip field
 * directly.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.UObjects
{
    public class UObjectSignController : MonoBehaviour
    {
        private GameObject clip;
        private tk2dSpriteAnimator signAnimatior;
        private tk2dTextMesh signText;

        private bool init;

        public void Init(GameObject clip)
        {
            this.clip = clip;
            signAnimatior = clip.GetChildByName("UObjSign").GetComponent<tk2dSpriteAnimator>();
            // Resets the sprite to unit scale on every Init.
            signAnimatior.Sprite.scale = new Vector3(1, 1,1);
            signText = clip.GetChildByName("Text").GetComponent<tk2dTextMesh>();
            init = true;
        }

        public void SetText(string text)
        {
            if (!init)
            {
                return;
            }

            signText.text = text;
            // Commit makes the tk2d text mesh rebuild with the new text.
            signText.Commit();
        }

        public void Play(string animation)
        {
            if (!init)
            {
                return;
            }

            // Animation names the animator does not know are ignored rather than passed to Play.
            if (signAnimatior.GetClipByName(animation) != null)
            {
                signAnimatior.Play(animation);
            }
        }

        public void SetFrame(string animation, int frame)
        {
            if (!init)
            {
                return;
            }

            if (signAnimatior.GetClipByName(animation) != null)
            {
                // Play followed by Stop makes the named clip current without running it, so
                // SetFrame shows a frame of that clip. If the name is unknown, the frame is set on
                // whatever clip was already current.
                signAnimatior.Play(animation);
                signAnimatior.Stop();
            }
            signAnimatior.SetFrame(frame);
        }

        public void SetActive(bool val)
        {
            clip.SetActive(val);
        }

        public void SetNameClip(string text)
        {
            clip.name = text;
        }

        public void SetLayer(int layer)
        {
            clip.layer = layer;
            // GetComponentsInChildren also returns clip's own Transform, so the root layer is
            // assigned a second time here.
            foreach (var trans in clip.GetComponentsInChildren<Transform>())
            {
                trans.gameObject.layer = layer;
            }
        }

    }
}
