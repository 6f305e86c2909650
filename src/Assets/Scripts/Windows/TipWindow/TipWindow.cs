/*
 * Shows a timed tip banner with an icon. SetTipData fills the label and works out how long it
 * stays. ShowIn plays an entry tween and queues ShowOut, which fades the banner to a dim icon and
 * queues ShowOutComplitly 15 seconds later to fade the icon and deactivate the content. The four
 * HOTween sequences are built once in Init and replayed with Restart, so Init must run before any
 * show or hide call. Clicking the background hides early, and clicking the dim icon replays the
 * entry.
 */
namespace Assets.Scripts.Windows.TipWindow
{
    using Assets.Scripts.Controllers.Engine;
    using Assets.Scripts.Core;
    using Assets.Scripts.Core.FrameManager;
    using Assets.Scripts.Core.GameObjectManager;
    using Assets.Scripts.Core.Localization;
    using Assets.Scripts.Workshop;
    using Assets.Scripts.Workshop.Windows;
    using static Assets.Scripts.Workshop.WindowsController;
    using Holoville.HOTween;
    using Holoville.HOTween.Core;
    using Holoville.HOTween.Plugins;
    using UnityEngine;

    public class TipWindow : WindowBase
    {
        private GameObject _clip;
        private UISprite _bg;
        private UISprite _sign;
        private UILabel _tipLabel;
        private UISprite _glow;
        private UISprite _wave;
        private UIButton _bgButton;
        private UIButton _iconButton;
    
        private ButtonBase _disableButton;

        private BoxCollider _collider;
        private BoxCollider _iconCollider;
    
        /// <summary>
        /// Built once in InitTween with autoKillOnComplete off, so each can be replayed with
        /// Restart rather than being recreated for every tip.
        /// </summary>
        private Sequence _showSeq;
        private Sequence _showWithWaveSeq;
        private Sequence _hideSeq;
        private Sequence _hideComplitlySeq;

        private const float DELAY_KOEF = 0.06f;

        private bool _isIconShown;
        //Высчитывается автоматически из длины сообщения. 0.06 секунды на букву текста.
        private float _delay = 5.75f;

        /// <summary>
        /// Zero doubles as "not captured yet": the first SetPositionY stores the content's resting
        /// position here, and later moves are measured from it.
        /// </summary>
        private Vector3 _startPos = Vector3.zero;

        private Color _whiteA0 = new Color(1, 1, 1, 0);
        /// <summary>
        /// 40% alpha, the dim level the icon is left at after _hideSeq, so it stays visible and
        /// clickable until the complete hide.
        /// </summary>
        private Color _whiteA100 = new Color(1, 1, 1, 0.4f);
        private Color _whiteA255 = new Color(1, 1, 1, 1);

        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            // base.Init runs before the child lookups below, which all start from DragContent.
            var panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/TipWindow/TipWindow")).GetComponent<UIPanel>();
            base.Init(panel, windowtid);

            //Set variables
            _clip = DragContent.gameObject;
            _bg = GOManager.GetChildByName(_clip, "Bg").GetComponent<UISprite>();
            _bgButton = _bg.gameObject.GetComponent<UIButton>();
            _collider = _bg.gameObject.GetComponent<BoxCollider>();
            AddButton(_bgButton, OnBgClick, "button");
            _sign = GOManager.GetChildByName(_clip, "Sign").GetComponent<UISprite>();
            _tipLabel = GOManager.GetChildByName(_clip, "Label").GetComponent<UILabel>();

            // The icon's clickable area is its Bg child. Its collider is switched separately from
            // the banner's so that the dim icon can still be clicked after the banner hides.
            var signBg = GOManager.GetChildByName(_sign.gameObject, "Bg");
            _iconButton = signBg.GetComponent<UIButton>();
            AddButton(_iconButton, OnIconClick, "button");
            _iconCollider = signBg.GetComponent<BoxCollider>();
            _glow = GOManager.GetChildByName(_sign.gameObject, "Glow").GetComponent<UISprite>();
            _wave = GOManager.GetChildByName(_sign.gameObject, "Wave").GetComponent<UISprite>();
            _sign.color = _whiteA0;

            //Clear some values
            _isIconShown = false;

            //Set localization
            _disableButton = new ButtonBase();
            // Hidden here, shown by ShowIn and hidden again by ShowOut, so the Hide option is only
            // offered while the banner is up.
            _disableButton.Init(GOManager.GetChildByName(_clip, "DisableButton").GetComponent<UIButton>(), DisableTipsClick, "button");
            _disableButton.SetActive(false);
            _disableButton.SetLabel(Lang.Transl("Hide"));

            // Order matters: InitTween must fill the sequences before anything restarts them, and
            // ResetTip sets the wave's starting scale of 7 that the wave tween shrinks from.
            InitTween();
            ResetTip();

            SetPosition(new Vector2(-960, 480));
            ShowInWindow();

            return this;
        }

        private void InitTween()
        {
            //Show
            _showSeq = new Sequence { autoKillOnComplete = false, id = "Tip: Show" };
            // Entry: within 0.01s the icon snaps to transparent at 3.5x scale, then over 0.5s it
            // shrinks to 1x and fades in; the background darkens from 0.5s to 0.7s and the label
            // fades in from 0.7s to 0.9s.
            _showSeq.Insert(0, HOTween.To(_sign, 0.01f, new TweenParms().Prop("color", _whiteA0)));
            _showSeq.Insert(0, HOTween.To(_sign.gameObject.transform, 0.01f, new TweenParms().Prop("localScale", new Vector3(3.5f, 3.5f, 1))));
            _showSeq.Insert(0, HOTween.To(_sign.gameObject.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutCirc)));
            _showSeq.Insert(0, HOTween.To(_sign, 0.5f, new TweenParms().Prop("color", _whiteA255).Ease(EaseType.EaseOutCirc)));
            _showSeq.Insert(0.5f, HOTween.To(_bg, 0.2f, new TweenParms().Prop("color", new Color(0.043f, 0.078f, 0.14f, 0.75f)).Ease(EaseType.EaseOutCirc)));
            _showSeq.Insert(0.7f, HOTween.To(_tipLabel, 0.2f, new TweenParms().Prop("color", _whiteA255).Ease(EaseType.EaseOutCirc)));

            //ShowWave
            _showWithWaveSeq = new Sequence { autoKillOnComplete = false, id = "Tip: ShowWave" };
            _showWithWaveSeq.Insert(0, HOTween.To(_sign, 0.01f, new TweenParms().Prop("color", _whiteA0)));
            _showWithWaveSeq.Insert(0, HOTween.To(_sign.gameObject.transform, 0.01f, new TweenParms().Prop("localScale", new Vector3(3.5f, 3.5f, 1))));
            _showWithWaveSeq.Insert(0, HOTween.To(_sign.gameObject.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutCirc)));
            _showWithWaveSeq.Insert(0, HOTween.To(_sign, 0.5f, new TweenParms().Prop("color", _whiteA255).Ease(EaseType.EaseOutCirc)));
            _showWithWaveSeq.Insert(0.5f, HOTween.To(_bg, 0.2f, new TweenParms().Prop("color", new Color(0.043f, 0.078f, 0.14f, 0.75f)).Ease(EaseType.EaseOutCirc)));
            _showWithWaveSeq.Insert(0.7f, HOTween.To(_tipLabel, 0.2f, new TweenParms().Prop("color", _whiteA255).Ease(EaseType.EaseOutCirc)));
            // Same as _showSeq plus a ripple: between 0.6s and 1.15s the wave shrinks from the 7x
            // that ResetTip set to 1x while it brightens to 45% alpha, then it snaps to
            // transparent. The glow flashes in at 1.0s and fades out from 1.2s to about 1.53s.
            _showWithWaveSeq.Insert(0.6f, HOTween.To(_wave.gameObject.transform, 0.55f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutCirc)));
            _showWithWaveSeq.Insert(0.55f, HOTween.To(_wave, 0.625f, new TweenParms().Prop("color", new Color(1, 1, 1, 0.45f)).Ease(EaseType.EaseOutExpo).OnComplete(() => { _wave.color = _whiteA0; })));
            _showWithWaveSeq.Insert(1, HOTween.To(_glow, 0.15f, new TweenParms().Prop("color", _whiteA255).Ease(EaseType.EaseOutCirc)));
            _showWithWaveSeq.Insert(1.2f, HOTween.To(_glow, 0.33f, new TweenParms().Prop("color", _whiteA0).Ease(EaseType.EaseOutCirc)));

            //Hide
            _hideSeq = new Sequence { autoKillOnComplete = false, id = "Tip: Hide" };
            _hideSeq.Insert(0, HOTween.To(_bg, 0.33f, new TweenParms().Prop("color", new Color(0.043f, 0.078f, 0.14f, 0)).Ease(EaseType.EaseOutCirc)));
            _hideSeq.Insert(0, HOTween.To(_tipLabel, 0.33f, new TweenParms().Prop("color", _whiteA0).Ease(EaseType.EaseOutCirc)));
            // All three fade over 0.33s. When the icon reaches 40% alpha, ResetTip disables the
            // background collider and returns glow and wave to their start state for the next wave
            // entry.
            _hideSeq.Insert(0, HOTween.To(_sign, 0.33f, new TweenParms().Prop("color", _whiteA100).Ease(EaseType.EaseOutCirc).OnComplete(ResetTip)));

            //HideComplitly
            _hideComplitlySeq = new Sequence { autoKillOnComplete = false, id = "Tip: HideComplitly" };
            _hideComplitlySeq.Insert(0, HOTween.To(_sign, 0.33f, new TweenParms().Prop("color", _whiteA0).Ease(EaseType.EaseOutCirc).OnComplete(() =>
            {
                _isIconShown = false;
                _clip.gameObject.SetActive(false);
            })));
        }

        /// <summary>
        /// Перемещение панели по оси Y.
        /// </summary>
        public void SetPositionY(int y)
        {
            if (_startPos == Vector3.zero) _startPos = DragContent.gameObject.transform.localPosition;

            // y is subtracted from the captured start, so a positive value moves the panel down;
            // for example a start y of 200 and y = 50 tween to 150 over 0.25s.
            HOTween.To(DragContent.gameObject.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(_startPos.x, _startPos.y - y, _startPos.z)).Ease(EaseType.EaseOutCirc));
        }

        private void OnBgClick()
        {
            // The background stops taking clicks at once, so repeated taps during the fade do
            // nothing. Removing the queued ShowOut keeps the auto-hide from running a second time
            // and queuing another complete hide.
            _collider.enabled = false;
            FrameCreator.RemoveDelayedTask(ShowOut);
            ShowOut();
        }

        private void OnIconClick()
        {
            _collider.enabled = false;
            ShowIn(false, true);
        }

        public void SetTipData(string message)
        {
            // The [99600c]...[-] pair is NGUI color markup around the localized prefix.
            // UpdateDelay runs after the text is set, so it counts the markup characters too.
            _tipLabel.text = "[99600c]" + Lang.Transl("Tip") + ":[-] " + message;
            UpdateDelay();
        }

        private void ResetTip()
        {
            _collider.enabled = false;

            _bg.color = _whiteA0;
            _glow.color = _whiteA0;
            _wave.color = _whiteA0;
            _wave.gameObject.transform.localScale = new Vector3(7, 7, 1);
        }

        public void ShowIn(bool withEffect, bool iconShown = false)
        {
            // Drops a complete hide queued by an earlier ShowOut, so a tip shown again within
            // those 15 seconds is not faded out under the new entry.
            FrameCreator.RemoveDelayedTask(ShowOutComplitly);
            _collider.enabled = true;
            _iconCollider.enabled = true;

            _isIconShown = true;

            // Each animated widget is reset before the sequence restarts, so a call made during a
            // running hide starts from the same frame as a fresh show.
            _tipLabel.color = _whiteA0;
            _bg.color = new Color(0.043f, 0.078f, 0.14f, 0);
            _sign.color = _whiteA0;
            _sign.gameObject.transform.localScale = new Vector3(3, 3, 1);
            _clip.gameObject.SetActive(true);

            _disableButton.SetActive(true);

            if (withEffect) _showWithWaveSeq.Restart();
            else _showSeq.Restart();

            //Add autohide function
            FrameCreator.AddDelayedTask(ShowOut, _delay, "Tip hide");
        }

        /// <summary>
        /// Высчитывает задержку перед убиранием окна с подсказкой.
        /// </summary>
        private void UpdateDelay()
        {
            var textLength = _tipLabel.text.Length;
            // Example: the markup adds 13 characters ("[99600c]" and ":[-] "). A 3-letter
            // translation with an 84-character message gives a length of 100, which is 6.0
            // seconds.
            _delay = textLength * DELAY_KOEF;
        }

        public void ShowOut()
        {
            // After this the icon stays dim and clickable for 15 seconds before the complete hide.
            _hideSeq.Restart();
            _disableButton.SetActive(false);

            //Add autohide complitly function
            FrameCreator.AddDelayedTask(ShowOutComplitly, 15f, "Tip complitly hide");
        }

        public void ShowOutComplitly()
        {
            // Unity treats a destroyed GameObject as null, so a delayed call that arrives after
            // the content is gone returns here.
            if (_clip == null) return;
            _iconCollider.enabled = false;
            _hideComplitlySeq.Restart();
        }

        public override void Destruct()
        {
            _showSeq.Kill();
            _showWithWaveSeq.Kill();
            _hideSeq.Kill();
            FrameCreator.RemoveDelayedTask(ShowOut);

            _tipLabel.text = string.Empty;
        }

        private void DisableTipsClick()
        {
            // DisableTipsConfirm turns tips off and closes the window. DisableTipsDecline only
            // logs, which leaves the tip as it was.
            WindowsController.Instance.ExitWarningWindow.ShowMessage(ExitWarningWindow.MessageTypeE.DisableTips,
                DisableTipsConfirm, DisableTipsDecline);
        }

        private void DisableTipsConfirm()
        {
            GameOptionsController.Instance.TipsEnable = false;
            GameOptionsController.Instance.UpdateGameOptions();
            HideOutWindow();
            Debug.Log("tips disabled");
        }

        private void DisableTipsDecline()
        {
            Debug.Log("cancel");
        }
    }
}
