/*
 * Shows a slider and a number for the current room's electricity supply, tracking a current and a
 * maximum amount in integer units. Init builds the panel, then InitData loads the maximum from the
 * win-screen room data adjusted by the day event, and InitTween prepares the flashing alert that
 * Alert replays. ChangeBarVal spends or refunds electricity, IsEnoughElectricity tests a change
 * beforehand, and GetElectricity reports how much is in use. Each change passes through
 * SetBarValue and SetLabel, so the bar and the label move together.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Windows.ElectricityBarWindow
{
    public class ElectricityBarWindow : WindowBase
    {
        private UISlider _electricSlider;
        private UILabel _electricLabel;
        private UISprite _alertBorder;
        private UISprite _alertMask;
        private int _currElectricity;
        private int _maxElectricity;
        private UIButton _signButton;
        private bool _showValue;
        private Sequence _seqAlert;

        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            UIPanel currPanel =
            NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/ElectricityBarWindow/ElectricityBarWindow")).GetComponent<UIPanel>();
            base.Init(currPanel, windowtid);

            _electricSlider = GOManager.GetChildByName(DragContent.gameObject, "ElectricSlider").GetComponent<UISlider>();
            _electricSlider.value = 0;
            _alertBorder = GOManager.GetChildByName(_electricSlider.gameObject, "AlertBorder").GetComponent<UISprite>();
            _alertMask = GOManager.GetChildByName(_electricSlider.gameObject, "AlertMask").GetComponent<UISprite>();
            GameObject trump = GOManager.GetChildByName(_electricSlider.gameObject, "Trump");
            _electricLabel = GOManager.GetChildByName(trump, "Label").GetComponent<UILabel>();

            _signButton = GOManager.GetChildByName(DragContent.gameObject, "Sign").GetComponent<UIButton>();
            ButtonBase button = AddButton(_signButton, new System.Action(OnClick), "button");

            // Current starts at zero; InitData below raises it to the room's maximum only when
            // win-screen data and room data both exist.
            _showValue = false;
            _currElectricity = 0;
            ShowInWindow();

            InitData();
            InitTween();
            SetPosition(new Vector2(-850, 0));

            return this;
        }

        private void InitData()
        {
            if (ThemeSelectionWindow.Data.PartyData.WinScreenData == null)
            {
                return;
            }

            var curRoomData = ThemeSelectionWindow.Data.PartyData.
                GetRoomData(ThemeSelectionWindow.Data.PartyData.WinScreenData.RoomType);

            if (curRoomData != null)
            {
                _alertBorder.alpha = 0f;
                _alertMask.alpha = 0f;
                // The room's base maximum is passed through the day-event rule for electricity
                // based on place before use, and the bar starts full.
                _maxElectricity = DayEventsController.ProcessValueByDay(curRoomData.max_electricity, DayEventsController.DayEventType.ElectricityBasedOnPlace);
                _currElectricity = _maxElectricity;
                SetBarValue(_maxElectricity);
                SetLabel(_maxElectricity);
            }
        }

        /// <summary>
        /// Raises or lowers max and current by the same amount, so the used amount stays put: max
        /// 100, current 60 and value 20 give 120 and 80, still 40 used.
        /// </summary>
        public void ChangeMaxElectricity(int value)
        {
            _maxElectricity += value;
            _currElectricity += value;
            SetBarValue(_currElectricity);
            SetLabel(_currElectricity);
        }

        private void InitTween()
        {
            // autoKillOnComplete is off so the sequence survives completion and Alert can restart
            // it each time.
            _seqAlert = new Sequence { autoKillOnComplete = false, id = "ElectricityBarWindow _seqAlert" };
            _seqAlert.Insert(0f, HOTween.To(_alertBorder, 0.2f,
                new TweenParms().Prop("alpha", 1.0f).Ease(EaseType.EaseInSine)));
            _seqAlert.Insert(0f, HOTween.To(_alertMask, 0.2f,
                new TweenParms().Prop("alpha", 1.0f).Ease(EaseType.EaseInSine)));
            // Both sprites fade in over 0.2 s from time 0, stay fully visible until 0.4 s, then
            // fade out over 0.2 s for the border and 0.25 s for the mask.
            _seqAlert.Insert(0.4f, HOTween.To(_alertBorder, 0.2f,
                new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseInSine)));
            _seqAlert.Insert(0.4f, HOTween.To(_alertMask, 0.25f,
                new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseInSine)));
        }

        public void Alert()
        {
            try
            {
                AudioController.Instance.PlayAudio("no_elecricity");
                _seqAlert.Restart();
                _seqAlert.Play();
            }
            catch
            {
                // If playing the sound or restarting the sequence throws, the sequence is killed.
                _seqAlert.Kill();
            }
        }

        public void ChangeBarVal(int val)
        {
            int result = _currElectricity + val;
            // Capped above at the maximum only: with max 100, current 90 and val 30 the result is
            // 100, while val -120 gives -30.
            _currElectricity = result <= _maxElectricity ? result : _maxElectricity;
            SetBarValue(_currElectricity);
            SetLabel(_currElectricity);
        }

        public int GetElectricity()
        {
            // Returns the amount in use, not the amount left: max 100 and current 70 give 30.
            return _maxElectricity - _currElectricity;
        }

        public bool IsEnoughElectricity(int val)
        {
            // val is a signed change: current 10 and val -15 give -5, so the result is false.
            return _currElectricity + val >= 0;
        }

        private void SetBarValue(int count)
        {
            try
            {
                // Tweens the slider to the fraction count / max over 0.2 s, e.g. 50 of 200 gives
                // 0.25; if HOTween throws, the value is set at once instead.
                HOTween.To(_electricSlider, 0.2f,
                        new TweenParms().Prop("value", (count / (float)_maxElectricity)).Ease(EaseType.EaseInSine));
            }
            catch
            {
                _electricSlider.value = (count / (float)_maxElectricity);
            }
        }

        private void SetLabel(int count)
        {
            _electricLabel.text = count.ToString();
        }

        private void OnClick()
        {

        }

        public override void Destruct()
        {
            // The sequence exists only after InitTween, so it is checked before being killed.
            if (_seqAlert != null)
            {
                _seqAlert.Kill();
            }
            _currElectricity = 0;
            _maxElectricity = 0;
            _showValue = false;
            _electricSlider = null;
            base.Destruct();
        }
    }
}
