/*
 * Builds the NGUI fun bar panel and keeps it fed by three self-rescheduling TaskExecutor loops.
 * One loop polls the computed fun value and drives the slider, one polls visitor counts for the
 * people label, and one steps the slider toward its target in normal play. CalcAllFun and the
 * visitor loop also rebuild the line lists behind hints 2 and 1 and push them to
 * HintUniversalWindow, so an open hint refreshes. In workshop play mode the two control buttons
 * toggle the isShowPeopleGrade and isShowSpeakerZone flags, and a reading of 80 or more starts the
 * top bubble animation. Init must run first, and Destruct ends the loops by destroying their
 * executors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using NguiLabel = UILabel;
using NguiPanel = UIPanel;
using NguiSlider = UISlider;
using UnityEngine;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Utilites;


namespace Assets.Scripts.Windows.FunBarWindow
{
    /// <summary>
    /// Hovering or clicking the fun button or the star opens hint 2, the fun breakdown; hovering
    /// the people button opens hint 1, the visitor breakdown.
    /// </summary>
    public class FunBarWindow : WindowBase
    {
        private NguiSlider _funSlider;
        private NguiLabel _funLabel;
        private NguiLabel _peopleLabel;

        private ButtonBase _funButton;
        private ButtonBase _peopleButton;
        private ButtonBase _speakersButton;
        private UIButton _signButton;
        private ButtonBase _starButton;

        /// <summary>
        /// Scale of the bar: a slider value of 1.0 stands for a fun power of 100, so a count of 65
        /// maps to 0.65.
        /// </summary>
        private readonly int _maxFun = 100;
        private readonly int _funDelta = 10;

        private bool _showValue;

        private readonly List<int> _queueFunValue = new List<int>();

        /// <summary>
        /// Each executor carries one self-rescheduling loop; Destruct destroys all three, and that
        /// is what ends those loops.
        /// </summary>
        private readonly TaskExecutor _taskManagerFun = new TaskExecutor();
        private readonly TaskExecutor _taskManagerFulness = new TaskExecutor();
        private readonly TaskExecutor _taskManagerFunValue = new TaskExecutor();

        /// <summary>
        /// Fun needed for payment; CheckPaymentsFun compares it against _currentFunPower, and
        /// KoefFunCurrent divides by it.
        /// </summary>
        private int _funForPay;
        /// <summary>
        /// Whole-number reading of the slider (slider value × 100), not the raw computed fun, so it
        /// trails CalcAllFun while the slider is moving.
        /// </summary>
        private int _currentFunPower;
        /// <summary>
        /// Rebuilt in place by CalcAllFun and UpdateJoyFulnessLabel; the hover handlers send the
        /// hint window an array copy.
        /// </summary>
        private List<LineHintData> _dataFunDetailHintList = new List<LineHintData>();
        private List<LineHintData> _dataJoyDetailHintList = new List<LineHintData>();
        /// <summary>
        /// Highest raw fun count seen by SetFunBar during workshop play mode; set to zero in Init
        /// and returned by GetHype.
        /// </summary>
        private int _maxHype;
        private string _hypeString = string.Empty;
        /// <summary>
        /// Slider target shared by every stepping loop SetFunBar has started, so a newer call
        /// retargets loops that are already running.
        /// </summary>
        private float _targetValue;

        /// <summary>
        /// Toggled by PeopleButtonClick; true gives the people button a white icon, false gives it
        /// the off tint.
        /// </summary>
        public bool isShowPeopleGrade;
        /// <summary>
        /// Toggled by SpeakerButtonClick and pushed through EnabledPoligon to every object that is
        /// neither Decor nor Table.
        /// </summary>
        public bool isShowSpeakerZone;

        public FunBarWindow()
        {
        }

        /// <summary>
        /// Loads the FunBarWindow prefab under the NGUI root, binds the base window to its panel,
        /// then finds children by name under DragContent, so those names must match the prefab's
        /// hierarchy. The control buttons start hidden, the star is disabled in workshop play mode,
        /// and both polling loops start at once.
        /// </summary>
        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            GameObject winGo = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/FunBarWindow/FunBarWindow"));
            NguiPanel thisPanel = winGo.GetComponent<NguiPanel>();

            Init(thisPanel, windowtid);

            _hypeString = Lang.Transl("% of hype people have been expecting!");

            _funSlider = GOManager.GetChildByName(DragContent.cachedGameObject, "FunSlider").GetComponent<NguiSlider>();
            _funSlider.value = 0;

            _funButton = AddButton(GOManager.GetChildByName(DragContent.cachedGameObject, "ButtonShowFun").GetComponent<UIButton>(), ShowFunDetailed);
            _funButton.SetHoverEnter(ShowFunDetailed);
            _funButton.SetHoverExit(HideFunDetailed);
            _peopleButton = AddButton(GOManager.GetChildByName(DragContent.cachedGameObject, "PeopleButton").GetComponent<UIButton>(), PeopleButtonClick);
            _peopleButton.SetHoverEnter(ShowJoyDetailed);
            _peopleButton.SetHoverExit(HideJoyDetailed);
            _peopleLabel = GOManager.GetChildByName(_peopleButton.GetButtonComp().gameObject, "People").GetComponent<NguiLabel>();
            _speakersButton = AddButton(GOManager.GetChildByName(DragContent.cachedGameObject, "SpeakerButton").GetComponent<UIButton>(), SpeakerButtonClick);

            HideControlButtons();
            GameObject trump = GOManager.GetChildByName(_funSlider.gameObject, "Trump");
            _funLabel = GOManager.GetChildByName(trump, "Label").GetComponent<NguiLabel>();
            // The star is also wrapped as _starButton below, so one UIButton is reached through
            // both fields; it opens the same fun hint as the fun button.
            _signButton = GOManager.GetChildByName(DragContent.gameObject, "Star").GetComponent<UIButton>();
            _signButton.isEnabled = !GameController.Instance.IsWorkshopPlayMode;
            _starButton = AddButton(_signButton, ShowFunDetailed);
            _starButton.SetHoverEnter(ShowFunDetailed);
            _starButton.SetHoverExit(HideFunDetailed);
            SetPosition(new Vector2(850, 0));

            ShowInWindow();

            // Each call queues its first task and then keeps rescheduling itself until Destruct.
            UpdateFunBar();
            UpdateJoyFulnessLabel();
            _maxHype = 0;

            return this;
        }

        /// <summary>
        /// Reveals the controls and reapplies the current flag state to the icon tints and the
        /// speaker-zone polygons, so the view matches the flags.
        /// </summary>
        public void ShowControlButtons()
        {
            _peopleButton.SetActive(true);
            _speakersButton.SetActive(true);

            // White marks an active overlay; the RGB value is the tint for an inactive one.
            var c = !isShowPeopleGrade ? new Color(0.4f, 0.67f, 0.94f) : Color.white;
            _peopleButton.SetIconColor(c);
            c = !isShowSpeakerZone ? new Color(0.4f, 0.67f, 0.94f) : Color.white;
            _speakersButton.SetIconColor(c);
            // ToList copies the filtered objects before ForEach runs over them.
            UObjectsController.GetList()
                .Where(e => e.aiType != UObjectBase.ObjectAiTypeE.Decor
                            && e.aiType != UObjectBase.ObjectAiTypeE.Table).ToList()
                .ForEach(e =>
                {
                    e.EnabledPoligon(isShowSpeakerZone);
                });
        }

        public void HideControlButtons()
        {
            _peopleButton.SetActive(false);
            _speakersButton.SetActive(false);
        }

        private void PeopleButtonClick()
        {
            // Clicks do nothing outside workshop play mode.
            if (!GameController.Instance.IsWorkshopPlayMode)
                return;
            isShowPeopleGrade = !isShowPeopleGrade;
            // The button stays enabled so the overlay can be toggled again.
            _peopleButton.GetButtonComp().isEnabled = true;
            var c = !isShowPeopleGrade ? new Color(0.4f, 0.67f, 0.94f) : Color.white;
            _peopleButton.SetIconColor(c);
        }
        private void SpeakerButtonClick()
        {
            if (!GameController.Instance.IsWorkshopPlayMode)
                return;
            isShowSpeakerZone = !isShowSpeakerZone;
            _speakersButton.GetButtonComp().isEnabled = true;
            var c = !isShowSpeakerZone ? new Color(0.4f, 0.67f, 0.94f) : Color.white;
            _speakersButton.SetIconColor(c);
            // Same filter as ShowControlButtons: Decor and Table objects never have their polygon
            // toggled.
            UObjectsController.GetList()
                .Where(e => e.aiType != UObjectBase.ObjectAiTypeE.Decor
                            && e.aiType != UObjectBase.ObjectAiTypeE.Table).ToList()
                .ForEach(e =>
                {
                    e.EnabledPoligon(isShowSpeakerZone);
                });
        }

        private void ShowJoyDetailed()
        {
            // Hint id 1 must match the id UpdateJoyFulnessLabel refreshes, or the open hint would
            // not update live.
            WindowsController.Instance.HintUniversalWindow.ShowHintClick(1, Lang.Transl("Info"), _dataJoyDetailHintList.ToArray());
        }
        private void HideJoyDetailed()
        {
            WindowsController.Instance.HintUniversalWindow.HideHint();
        }

        private void ShowFunDetailed()
        {
            // Hint id 2 pairs with the UpdateHintListData call in CalcAllFun.
            WindowsController.Instance.HintUniversalWindow.ShowHintClick(2, Lang.Transl("Info"), _dataFunDetailHintList.ToArray());
        }

        private void HideFunDetailed()
        {
            WindowsController.Instance.HintUniversalWindow.HideHint();
        }

        /// <summary>
        /// Polling loop. After a pause of 20 in the in-game editor or 60 otherwise, the queued task
        /// recomputes fun and calls SetFunBar only when the result differs from _currentFunPower.
        /// It then calls UpdateFunBar again to queue the next round.
        /// </summary>
        private void UpdateFunBar()
        {
            _taskManagerFun.Pause(BrisazoWorkshop.IsIngameEditor ? 20 : 60);
            _taskManagerFun.AddInstantTask(new TaskAction(() =>
            {
                int count = CalcAllFun();
                if (_currentFunPower != count)
                {
                    SetFunBar(count);
                }
                // Re-entry queues the next pause and task; the loop has no exit other than
                // destroying _taskManagerFun.
                UpdateFunBar();
            }));
        }

        /// <summary>
        /// True when the current bar reading is at least _funForPay.
        /// </summary>
        public bool CheckPaymentsFun()
        {
            return (_funForPay <= _currentFunPower);
        }

        /// <summary>
        /// Ratio of bar reading to requirement, capped at 5: a reading of 30 against 20 gives 1.5.
        /// When _funForPay is zero or below, the division result is discarded and 5 is returned.
        /// </summary>
        public float KoefFunCurrent()
        {
            float k = (float)_currentFunPower / (float)_funForPay;
            if (_funForPay <= 0) k = 5;
            if (k > 5) k = 5;
            return k;
        }

        /// <summary>
        /// Adds the GetMaxFunPowerByType result for Speaker and DjConsole to the
        /// GetAllFunPowerByType result for Light, scales by 1 plus GetAllPercentage, adds the
        /// active hype bonuses and rounds. With speakers 30, lights 10, percentage 0.5 and hype 5
        /// this gives 40 × 1.5 + 5 = 65. As a side effect it rebuilds hint 2.
        /// </summary>
        public int CalcAllFun()
        {
            var count = 1f;
            var funSpeakers = UObjectsController.GetMaxFunPowerByType(UObjectBase.ObjectAiTypeE.Speaker, UObjectBase.ObjectAiTypeE.DjConsole);
            var funLight = UObjectsController.GetAllFunPowerByType(UObjectBase.ObjectAiTypeE.Light);
            count = funSpeakers + funLight;
            var funDecorMax = UObjectsController.GetMaxFunPowerByType(UObjectBase.ObjectAiTypeE.Decor);
            var funDecorAll = UObjectsController.GetAllFunPowerByType(UObjectBase.ObjectAiTypeE.Decor);
            float perc = UObjectsController.GetAllPercentage();
            count = (count * (1 + perc));
            int hipeActionsCount = HipeController.GetAllHipeAction();
            count += hipeActionsCount;
            int totalFun = Mathf.RoundToInt(count);
            _dataFunDetailHintList.Clear();
            // The first hint line shows the pay ratio as a percentage: 1.5 becomes 150, and a
            // capped ratio of 5 shows as >500.
            var label = Mathf.RoundToInt(KoefFunCurrent() * 100).ToString();
            if (KoefFunCurrent() >= 5)
            {
                label = ">" + label;
            }
            var info = new LineHintData(label, _hypeString, Color.green, Color.white);
            _dataFunDetailHintList.Add(info);
            // Component lines are added only when positive, so sources that contribute nothing are
            // left out of the hint.
            if (funSpeakers > 0)
            {
                info = new LineHintData(funSpeakers.ToString(), Lang.Transl("Speakers"), Color.green, Color.white);
                _dataFunDetailHintList.Add(info);
            }
            if (perc > 0)
            {
                info = new LineHintData(perc.ToString(), Lang.Transl("Percentage"), Color.green, Color.white);
                _dataFunDetailHintList.Add(info);
            }

            if (funLight > 0)
            {
                info = new LineHintData(funLight.ToString(), Lang.Transl("Light"), Color.green, Color.white);
                _dataFunDetailHintList.Add(info);
            }

            if (hipeActionsCount > 0)
            {
                info = new LineHintData(hipeActionsCount.ToString(), Lang.Transl("Actions"), Color.green, Color.white);
                _dataFunDetailHintList.Add(info);
            }
            // Pushes the rebuilt list so an open hint 2 refreshes without another hover.
            WindowsController.Instance.HintUniversalWindow.UpdateHintListData(2, Lang.Transl("Info"), _dataFunDetailHintList.ToArray());

            return totalFun;
        }

        public void UpdateJoyFulnessLabel()
        {
            // Polling loop for visitor numbers, rescheduled after each run with a pause of 120.
            _taskManagerFulness.Pause(120);
            _taskManagerFulness.AddInstantTask(new TaskAction(() =>
            {
                int count = NpcController.GetNpcCountNotPerson();
                int finalCount = NpcController.GetNpcCountFeePayed();
                int visitorsLeaveCount = NpcController.GetOutVisitorsCount();
                // Visitors who have left: the final party count, minus non-person NPCs still
                // present, plus those counted as out.
                int visitorsLeave = CalculationController.FinalCountPartyVisitors - count + visitorsLeaveCount;
                // Written to CalculationController before the clamp below, so the stored value can
                // be negative while the hint shows zero.
                CalculationController.LeaveParty = visitorsLeave;
                CalculationController.VisitorsPayOnParty = finalCount;
                visitorsLeave = visitorsLeave >= 0 ? visitorsLeave : 0;
                // Shows fee-paying visitors against capacity, for example 30/50.
                SetPeopleLabel(finalCount + "/" + CalculationController.MaxVisitorsBasedOnPlace);
                int visitorsLeft = CalculationController.InvitedPeopleCountMod - CalculationController.FinalCountPartyVisitors;
                visitorsLeft = visitorsLeft >= 0 ? visitorsLeft : 0;
                _dataJoyDetailHintList.Clear();
                var info = new LineHintData((CalculationController.MaxVisitorsBasedOnPlace).ToString(), Lang.Transl("Capacity").ToLower(), Color.green, Color.white);
                _dataJoyDetailHintList.Add(info);

                info = new LineHintData(CalculationController.InvitedPeopleCountMod.ToString(), Lang.Transl("invited"), Color.green, Color.white);
                _dataJoyDetailHintList.Add(info);

                info = new LineHintData(finalCount.ToString(), Lang.Transl("partying"), Color.green, Color.white);
                _dataJoyDetailHintList.Add(info);

                info = new LineHintData(visitorsLeave.ToString(), Lang.Transl("left the party"), Color.green, Color.white);
                _dataJoyDetailHintList.Add(info);

                // Visitors still to come: invited minus partying minus left, clamped at zero. With
                // 50 invited, 30 partying and 5 gone, this is 15.
                int visitorsLeave2 = CalculationController.InvitedPeopleCountMod - finalCount - visitorsLeave;
                visitorsLeave2 = visitorsLeave2 >= 0 ? visitorsLeave2 : 0;
                info = new LineHintData(visitorsLeave2.ToString(), Lang.Transl("about to visit"), Color.green, Color.white);
                _dataJoyDetailHintList.Add(info);

                WindowsController.Instance.HintUniversalWindow.UpdateHintListData(1, Lang.Transl("Info"), _dataJoyDetailHintList.ToArray());

                bool isPlaceBad = BallanceData.currentPlaceCompatibilityFunMult == BallanceData.badPlaceFunMod;
                // While anyone is still expected, every poll asks the spawner for more people.
                if (visitorsLeave2 > 0)
                {
                    SpawnerController.SpawnMorePeople();
                }
                UpdateJoyFulnessLabel();
            }));
        }
        private void SetPeopleLabel(string text)
        {
            _peopleLabel.text = text;
        }

        /// <summary>
        /// Works in two modes. In the in-game editor the bar tweens to count / 100 over 0.2 s, and
        /// _currentFunPower is read from the slider before that tween starts, so it trails by one
        /// update. Otherwise count only sets _targetValue, and a stepping loop moves the slider.
        /// </summary>
        public void SetFunBar(int count)
        {
            if (BrisazoWorkshop.IsIngameEditor)
            {
                _currentFunPower = Mathf.RoundToInt(_funSlider.value * _maxFun);
                SetFunLabel(_currentFunPower);
                if (GameController.Instance.IsWorkshopPlayMode)
                {
                    // _maxHype keeps the raw count, not the rounded slider reading.
                    if (_maxHype < count)
                    {
                        _maxHype = count;
                    }
                    QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.HypeCheck, count);
                    // The top bubbles run while the bar reads 80 or more; Start and Stop ignore
                    // repeated calls, so calling them every update is harmless.
                    if (_currentFunPower >= 80)
                    {
                        WindowsController.Instance.TopHipeBublesWindow.Start();
                    }
                    else
                    {
                        WindowsController.Instance.TopHipeBublesWindow.Stop();
                    }
                }

                HOTween.To(_funSlider, 0.2f, new TweenParms().Prop("value", (float)count / _maxFun).Ease(EaseType.EaseInSine));
            }
            else
            {
                // Each step moves the slider up by 0.005 or down by 0.0015, so rising is faster:
                // 0.2 to 0.6 takes about 80 steps, while 0.6 to 0.2 takes about 267.
                float speed = 0.005f;
                float v = (float)count / _maxFun;
                _targetValue = v;
                Action act = null;
                // act re-queues itself after every step, so this loop never ends on its own. It
                // keeps _currentFunPower and the label in step with the slider until
                // _taskManagerFunValue is destroyed.
                act = () =>
                {
                    _taskManagerFunValue.AddInstantTask(new TaskAction(() =>
                    {
                        if (Mathf.Abs(_targetValue - _funSlider.value) > speed)
                        {
                            _funSlider.value += _targetValue > _funSlider.value ? speed : -speed * 0.3f;
                        }
                        _currentFunPower = Mathf.RoundToInt(_funSlider.value * _maxFun);
                        SetFunLabel(_currentFunPower);
                        act();
                    }));
                };
                act();
            }
        }

        public int GetHype()
        {
            // Highest raw fun count seen since Init in workshop play mode.
            return _maxHype;
        }

        public void SetPayBar(int count)
        {
        }

        public void SetFunLabel(int count)
        {
            _funLabel.text = count.ToString();
        }

        /// <summary>
        /// Sets the label as current/all from outside; the next visitor poll overwrites it.
        /// </summary>
        public void SetPeopleLabel(int current, int all)
        {
            _peopleLabel.text = current + "/" + all;
        }

        private void OnClick()
        {
        }

        /// <summary>
        /// Destroying the executors ends the three loops, which otherwise reschedule themselves
        /// indefinitely.
        /// </summary>
        public override void Destruct()
        {
            _showValue = false;
            base.Destruct();
            _queueFunValue.Clear();
            _taskManagerFulness.Destruct();
            _taskManagerFun.Destruct();
            _taskManagerFunValue.Destruct();
        }
    }
}
