/*
 * Wraps a location background clip and caches its Background and Icon sprites, so callers can swap
 * sprite names, toggle the clip and destroy it.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class LocationBackground 
    {
        public GameObject clip;
        private UISprite _background;
        private UISprite _icon;

        public LocationBackground(GameObject Clip)
        {
            clip = Clip;

            _background = GOManager.GetChildByName(clip, "Background").GetComponent<UISprite>();
            _icon = GOManager.GetChildByName(clip, "Icon").GetComponent<UISprite>();
        }

        public void Show(bool state)
        {
            clip.SetActive(state);
        }

        public void SetSpriteIcon(string spriteName)
        {
            _icon.spriteName = spriteName;
            _icon.MakePixelPerfect();
            // The 3x scale is set after MakePixelPerfect, so it is the icon's final scale.
            _icon.cachedTransform.localScale = new Vector3(3f, 3f, 3f);
        }

        public void SetSpriteBackground(string spriteName)
        {
            _background.spriteName = spriteName;
        }

        public void Destruct()
        {
            // After this the wrapper is not to be reused, since both sprite fields are null.
            _background = null;
            _icon = null;

            GameObject.Destroy(clip);
        }
    }
}
