/*
 * Wraps one list row's clip. The constructor fills the row's labels from the given record once,
 * and the owner then reads the record back, toggles the highlight and moves the row.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    /// <summary>
    /// Row of the tablet's list of past monthly boards: shows the board's month and opens it.
    /// </summary>
    public class TopPersonItem
    {
        private readonly GameObject _clip;
        private readonly TopChatData _data;
        private readonly UIButton _button;
        private readonly Color _selected = new Color(0.1f, 0.47f, 0.95f);
        /// <summary>
        /// Alpha is zero, so an unselected row's button shows no tint.
        /// </summary>
        private readonly Color _normal = new Color(0.03f, 0.113f, 0.28f, 0f);

        public TopPersonItem(GameObject clip, GameObject scrollRoot, MobileTabletWindow winRef, TopChatData data)
        {
            _clip = clip;
            _data = data;
            _button = _clip.GetComponent<UIButton>();

            // Only month and four-digit year are shown, dot-separated; the day is dropped.
            GOManager.GetChildByName(_clip, "DateLabel").GetComponent<UILabel>().text = data.Date.ToString("MM.yyyy");
            GOManager.GetChildByName(_clip, "TypeLabel").GetComponent<UILabel>().text = data.TopType.ToString();
        }

        public TopChatData GetTopChatData()
        {
            return _data;
        }

        public GameObject GetClip()
        {
            return _clip;
        }

        public void SetSelected(bool selected)
        {
            // Only the button's idle colour is swapped; its other colours are left as they are.
            _button.defaultColor = selected ? _selected : _normal;
        }

        /// <summary>
        /// Positive y moves the row down.
        /// </summary>
        public void SetPositionY(float y, bool relative = false)
        {
            Vector3 pos = _clip.transform.localPosition;
            // An absolute y is negated, so SetPositionY(40) puts the row at local y -40. A
            // relative call subtracts, so from -40 a further 10 gives -50.
            pos.y = !relative ? -y : pos.y - y;
            _clip.transform.localPosition = pos;
        }
    }
}
