/*
 * Shows a tutorial pop-up card built from a prefab loaded from Resources, and queues further cards
 * while one is already on screen. Init must run first: it creates the panel under the NGUI root,
 * hooks the button and caches the image, label and shadow widgets that every setter writes to.
 * AddShow looks up a card by id through PartyData, then either queues it or fills the widgets and
 * shows the window. Each button click moves the oldest queued card into the widgets, and a click
 * with an empty queue hides the window. Destruct empties the queue before the base teardown.
 */
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Workshop;
using System.Collections.Generic;
using Holoville.HOTween;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Windows.PartyPopUp
{
    public class PopUpTutorialWindow : WindowBase
    {
        /// <summary>
        /// Cards waiting to be shown, in arrival order; AddShow appends and ButtonClick takes from
        /// the front. It is public, so other code can change it directly.
        /// </summary>
        public List<PopUpData> _queueDataList = new List<PopUpData>();
        private UISprite _image;
        private ButtonBase _button;
        private UILabel _textTitleLabel;
        private UILabel _textLabel;
        private UILabel _titleLabel;
        private UISprite _shadow;

        /// <summary>
        /// The prefab must contain children named exactly Button, Image, TextTitle, Text, Title and
        /// Shadow, because each field below is found by that name.
        /// </summary>
        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            var window = NGUITools.AddChild(WindowsController.NguiRoot.gameObject,
                Resources.Load<GameObject>("Windows/PopUpTutorialWindow/PopUpTutorialWindow")).GetComponent<UIPanel>();
            base.Init(window, windowtid);

            UIButton button = GOManager.GetChildByName(DragContent.cachedGameObject, "Button").GetComponent<UIButton>();
            _button = AddButton(button, ButtonClick, "button");

            _image = GOManager.GetChildByName(DragContent.cachedGameObject, "Image").GetComponent<UISprite>();
            _textTitleLabel = GOManager.GetChildByName(DragContent.cachedGameObject, "TextTitle").GetComponent<UILabel>();
            _textLabel = GOManager.GetChildByName(DragContent.cachedGameObject, "Text").GetComponent<UILabel>();
            _titleLabel = GOManager.GetChildByName(DragContent.cachedGameObject, "Title").GetComponent<UILabel>();
            _shadow = GOManager.GetChildByName(DragContent.cachedGameObject, "Shadow").GetComponent<UISprite>();



            SetPosition(new Vector3(0,0,0));

            return this;
        }

        /// <summary>
        /// Fades the shadow in from fully transparent to alpha 0.549 over 0.5 s, or out to 0 over
        /// 0.2 s starting from whatever alpha it has now.
        /// </summary>
        public void ShowShadow(bool state)
        {
            if (state)
            {
                // Resetting to 0 makes each fade-in start from invisible, even if an earlier tween
                // left the shadow partly shown.
                _shadow.alpha = 0;
                HOTween.To(_shadow, 0.5f, new TweenParms().Prop("alpha", 0.549f).Ease(EaseType.Linear));
            }
            else
            {

                HOTween.To(_shadow, 0.2f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear));
            }
        }

        private void ButtonClick()
        {
            if (_queueDataList.Count > 0)
            {
                // The first entry is the oldest card. Remove then drops the first element equal to
                // it, so duplicate cards are shown one click at a time.
                PopUpData data = _queueDataList.FirstOrDefault();
                _queueDataList.Remove(data);
                SetData(data);
            }
            else
                HideOutWindow(null);
            
        }

        /// <summary>
        /// Each of these four setters ignores null or empty input, so a card with a missing field
        /// keeps the previous card's text or sprite in that widget.
        /// </summary>
        public void SetTextTitle(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            _textTitleLabel.text = text;
        }
        public void SetText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            _textLabel.text = text;
        }
        public void SetTitle(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            _titleLabel.text = text;
        }
        public void SetImage(string name)
        {
            if (string.IsNullOrEmpty(name))
                return;

            _image.spriteName = name;
        }

        public override  void Destruct()
        {
            _queueDataList.Clear();
            base.Destruct();
        }

        public void SetData(PopUpData data)
        {
            SetImage(data.image);
            SetTextTitle(data.titleText);
            SetText(data.text);
            SetTitle(data.title);
        }

        public void AddShow(int id)
        {
            var data = PartyData.GetPopUpDataID(id);
            // While the window is showing or shown the card is only queued; in any other
            // phase it is shown at once.
            if (GetViewPhase() == ShowPhaseE.Showed || GetViewPhase() == ShowPhaseE.ShowIn)
            {
                _queueDataList.Add(data);
            }
            else
            {
                SetData(data);
                ShowInWindow(null);
            }
        }
    }
}
