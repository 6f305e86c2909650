/*
 * Instantiates the badge prefab under the given parent and fills its label with the translated,
 * upper-cased word for new. The setters then place, scale, layer and toggle that one instance.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.Windows
{
    /// <summary>
    /// The "new" badge put on a poster or map icon whose content the player has not seen yet.
    /// </summary>
    public class NewContentLabel
    {
        private GameObject _clip;
        private UIWidget _widget;

        public NewContentLabel(GameObject parent)
        {
            _clip = NGUITools.AddChild(parent, Resources.Load<GameObject>("Windows/NewContentLabel/NewContentLabel"));
            // Depth applies to the root sprite only; this code never changes the child label's
            // depth.
            _widget = _clip.GetComponent<UISprite>();
            GOManager.GetChildByName(_clip, "Label").GetComponent<UILabel>().text = Lang.Transl("new").ToUpper();
        }

        public void SetDepth(int depth)
        {
            _widget.depth = depth;
        }

        public void SetLocalPosition(Vector3 position)
        {
            _clip.transform.localPosition = position;
        }

        public void SetScale(float scale)
        {
            // Z stays 1, so only the on-screen size changes: SetScale(0.5f) gives (0.5, 0.5, 1).
            _clip.transform.localScale = new Vector3(scale, scale, 1f);
        }

        public void Show(bool state)
        {
            _clip.SetActive(state);
        }
    }
}
