/*
 * Drives the entry-fee panel of the theme selection window. A stepped slider picks an entry fee
 * between the current room's minimum and maximum, and each change recomputes the expected crowd
 * per guest grade. The constructor finds the panel widgets, hooks the plus/minus buttons and the
 * slider, and tints and layers the crowd sprites. OnChangeSlider snaps the slider to a step,
 * stores the fee in CalculationController and calls UpdatePeople, which scales each grade's fans,
 * removes grades the chosen calendar day excludes, adds zone fans for non-auto parties and
 * publishes spawn counts and labels. UpdateStartInformation must run whenever the room changes so
 * the fee range and step table match that room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class MarketingChoose
    {
        public GameObject clip;
        private readonly List<UISprite> _crowdList = new List<UISprite>();

        private ThemeSelectionWindow _themeSelectionWindow;

        private UIPanel _marketingPanel;

        private ButtonBase _plusButton;
        private ButtonBase _minusButton;
        private UISlider _slider;
        private UILabel _moneyText;
        private UILabel _crowdText;

        private UILabel _moneyLabel, _crowdLabel, _bugetLabel, _marketingLabel;
        private GameObject _crowdContainer;
        /// <summary>
        /// Colour for the lowest crowd sprites; InitCrowd blends each sprite between this and the
        /// far colour by its height.
        /// </summary>
        private readonly Color _crowdNearColor = new Color(0.26f, 0.388f, 0.647f);
        private readonly Color _crowdFarColor = new Color(0.1f, 0.212f, 0.41f);
        private UISprite _noAdsSprite;

        /// <summary>
        /// Its Count sizes the step table, sets the plus/minus increment and supplies the zero-step
        /// cost.
        /// </summary>
        private List<AdvertiseData> _advertiseDataList;
        private float maxSteps;
        /// <summary>
        /// Slider positions of the fee steps, spread evenly over 0..1 by InitRange.
        /// </summary>
        private float[] _rangeStep;
        /// <summary>
        /// Step index last applied, so the money wiggle and click sound fire only when the step
        /// actually changes.
        /// </summary>
        private int _currentAdvertiseId;
        /// <summary>
        /// Last snapped slider value; a differing new value triggers the marketing tip.
        /// </summary>
        private float _cashedSliderValue;

        /// <summary>
        /// roomDelta is the whole-number fee added per step above roomMin.
        /// </summary>
        private float roomMin, enterPrice, roomDelta;

        private int[] peopleCount = new int[] { 0, 1000, 500, 200, 100, 50 };
        private int[] peopleMoney = new int[] { 0, 100, 300, 200, 1500, 3000 };
        /// <summary>
        /// Entries 1 to 5 cap the per-grade fee distance values computed in UpdatePeople.
        /// </summary>
        private int[] peopleMoneyPrew = new int[] { 0, 100, 200, 200, 1000, 2000 };

        private float roomMax = 100;
        private float funFromZoneMod = 5;

        private UILabel commonCountTxt, blueCountTxt, yellowCountTxt, redCountTxt, velvetCountTxt;
        /// <summary>
        /// Final per-grade spawn counts from the last UpdatePeople, zone fans included unless the
        /// party is automatic.
        /// </summary>
        int _peopleToSpawnG1, _peopleToSpawnG2, _peopleToSpawnG3, _peopleToSpawnG4, _peopleToSpawnG5;
        private bool _isAutoParty = false;

        private FaceControll _faceControll;

        public MarketingChoose(GameObject Clip, ThemeSelectionWindow window)
        {
            clip = Clip;
            _themeSelectionWindow = window;
            // Every widget below is located by its child name under the passed root, so these
            // lookups depend on the prefab's naming.
            _marketingPanel = GOManager.GetChildByName(clip, "Marketing").GetComponent<UIPanel>();

            UIButton plusButton = GOManager.GetChildByName(_marketingPanel.gameObject, "PlusButton").GetComponent<UIButton>();
            UIButton minusButton = GOManager.GetChildByName(_marketingPanel.gameObject, "MinusButton").GetComponent<UIButton>();

            _plusButton = new ButtonBase();
            _plusButton.Init(plusButton, PlusClickAction,"button");
            _plusButton.SetHoverEnter(PlusHoverEnter);
            _plusButton.SetHoverExit(PlusHoverExit);
            _minusButton = new ButtonBase();
            _minusButton.Init(minusButton, MinusClickAction,"button");
            _minusButton.SetHoverEnter(MinusHoverEnter);
            _minusButton.SetHoverExit(MinusHoverExit);

            _slider = GOManager.GetChildByName(_marketingPanel.gameObject, "Slider").GetComponent<UISlider>();

            GameObject moneyContent = GOManager.GetChildByName(_marketingPanel.gameObject, "MoneyGroup");
            _moneyLabel = GOManager.GetChildByName(moneyContent, "MoneyLabel").GetComponent<UILabel>();
            _moneyLabel.text = Lang.Transl("Fee");
            _moneyText = GOManager.GetChildByName(moneyContent, "Money").GetComponent<UILabel>();

            GameObject crowdContent = GOManager.GetChildByName(_marketingPanel.gameObject, "CrowdGroup");
            _crowdLabel = GOManager.GetChildByName(crowdContent, "CrowdLabel").GetComponent<UILabel>();
            _crowdLabel.text = Lang.Transl("Your crowd");
            _crowdText = GOManager.GetChildByName(crowdContent, "Crowd").GetComponent<UILabel>();

            _bugetLabel = GOManager.GetChildByName(_marketingPanel.cachedGameObject, "BugetLabel").GetComponent<UILabel>();
            _bugetLabel.text = Lang.Transl("Fee due on entry").ToUpper();
            _marketingLabel = GOManager.GetChildByName(_marketingPanel.cachedGameObject, "MarketingLabel").GetComponent<UILabel>();
            _marketingLabel.text = Lang.Transl("Fee grade");

            _crowdContainer = GOManager.GetChildByName(_marketingPanel.gameObject, "CrowdContainer");
            _noAdsSprite = GOManager.GetChildByName(_marketingPanel.gameObject, "NoAds").GetComponent<UISprite>();

            // Every slider change goes through OnChangeSlider, which snaps the value, sets the fee
            // and recounts the crowd.
            EventDelegate.Add(_slider.onChange, OnChangeSlider);

            _advertiseDataList = PartyData.GetAdvertiseDataList();

            // One slot per advertise entry; InitRange fills only the first maxSteps of them.
            _rangeStep = new float[_advertiseDataList.Count];

            // Restores the slider from the last win screen when that data exists, otherwise starts
            // at zero.
            _slider.value = PartyData.WinScreenData == null ? 0f : PartyData.WinScreenData.MarketingSliderValue;
            _cashedSliderValue = _slider.value;
            InitCrowd();
            // maxSteps is still zero here, so this call writes nothing; the step table is filled
            // by UpdateStartInformation below.
            InitRange();

            GameObject container = GOManager.GetChildByName(_marketingPanel.gameObject, "PeopleGradeContainer");
            commonCountTxt = GOManager.GetChildByName(GOManager.GetChildByName(container, "Common"), "Label").GetComponent<UILabel>();
            blueCountTxt = GOManager.GetChildByName(GOManager.GetChildByName(container, "Blue"), "Label").GetComponent<UILabel>();
            yellowCountTxt = GOManager.GetChildByName(GOManager.GetChildByName(container, "Yellow"), "Label").GetComponent<UILabel>();
            redCountTxt = GOManager.GetChildByName(GOManager.GetChildByName(container, "Red"), "Label").GetComponent<UILabel>();
            velvetCountTxt = GOManager.GetChildByName(GOManager.GetChildByName(container, "Velvet"), "Label").GetComponent<UILabel>();
            // Both calls come after the grade labels are found because UpdatePeople writes into
            // them.
            UpdateStartInformation();
            OnChangeSlider();
            _faceControll = new FaceControll(GOManager.GetChildByName(_marketingPanel.cachedGameObject, "FaceControll"));
        }

        /// <summary>
        /// Loads the fee range and step count of the room currently chosen in the window, rebuilds
        /// the step table and shows the room minimum as the fee.
        /// </summary>
        public void UpdateStartInformation()
        {

            roomMin = PartyData.GetRoomData(WindowsController.Instance.ThemeSelectionWindow.CurrentRoomType).entry_fee_min;
            roomMax = PartyData.GetRoomData(WindowsController.Instance.ThemeSelectionWindow.CurrentRoomType).entry_fee_max;
            maxSteps = PartyData.GetRoomData(WindowsController.Instance.ThemeSelectionWindow.CurrentRoomType).entry_fee_steps;

            // Recalc delta to prevent unnecessary entryFee change: next value and last value will be the same.
            var tmp = (roomMax - roomMin) / maxSteps;
            // Example: min 10, max 105, 4 steps gives 23.75, rounded to a delta of 24, so every
            // step is a whole amount.
            roomDelta = (int)Mathf.Round(tmp);

            InitRange();

            SetMoneySpent((int)Mathf.Round(roomMin));
        }

        public FaceControll GetFaceControll()
        {
            return _faceControll;
        }

        public float GetMarketingValue()
        {
            return _slider.value;
        }   

        /// <summary>
        /// Returns the counts stored by the last UpdatePeople, not a fresh calculation.
        /// </summary>
        public void GetPeopleCount(out int common, out int blue, out int yellow, out int red, out int velvet)
        {
            common = _peopleToSpawnG1;
            blue = _peopleToSpawnG2;
            yellow = _peopleToSpawnG3;
            red = _peopleToSpawnG4;
            velvet = _peopleToSpawnG5;
        }

        private void MinusHoverExit()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        }
        private void MinusHoverEnter()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
        }
        private void PlusHoverExit()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        }
        private void PlusHoverEnter()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
        }

        /// <summary>
        /// Puts the slider back on the zero step, which prices entry at the room minimum.
        /// </summary>
        public void ResetValue()
        {
            _slider.value = 0f;
            OnChangeSlider();
        }

        /// <summary>
        /// Same restore rule as the constructor, then reapplies fee and crowd.
        /// </summary>
        public void UpdateOnStart()
        {
            _slider.value = PartyData.WinScreenData == null ? 0f : PartyData.WinScreenData.MarketingSliderValue;
            OnChangeSlider();
        }

        /// <summary>
        /// Snaps the slider to a fee step, prices it and refreshes the crowd. Example with 5 steps:
        /// the table is 0, 0.25, 0.5, 0.75, 1; a value of 0.3 falls in (0.25, 0.5], snaps to 0.5
        /// and costs roomMin + 2 * roomDelta.
        /// </summary>
        public void OnChangeSlider()
        {
            // Slider width covered by one crowd sprite; it turns the snapped value into a sprite
            // index.
            float peopleStep = 1f / _crowdList.Count;

            int index = 0;
            float maxValue = PartyData.GetMaxAdvertiseCost();

            float value = _slider.value;
            int money = 0;
            int people = 0;

            int indexTmp = 0;

            // Starts at 1 because each interval is bounded below by the previous step; the bound
            // also stops at maxSteps.
            for (int i = 1; i < _rangeStep.Length && i < maxSteps; i++)
            {
                if (value > _rangeStep[i - 1] && value <= _rangeStep[i])
                {
                    indexTmp = i;
                    _slider.value = _rangeStep[i];
                    // With 20 crowd sprites, peopleStep is 0.05, so a snapped value of 0.5 gives
                    // index 10.
                    index = Mathf.RoundToInt(_rangeStep[i] / peopleStep);
                    money = Mathf.RoundToInt(roomMin + i * roomDelta);
                    // Money text and sound update only on a step change, not on every drag event
                    // inside the same step.
                    if (_currentAdvertiseId != i)
                    {
                        SetMoneySpent(money);
                        AudioController.Instance.PlayAudio("button_tiny");
                    }
                    _currentAdvertiseId = i;
                }
            }
            // This sprite index, not the step number, is what UpdatePeople uses to scale
            // attendance.
            currentCostIndex = index;
            // Zero lies outside every (previous, current] interval, so no step matched; the step
            // id resets and indexTmp stays 0, pricing entry at roomMin.
            if (value == 0)
            {
                _slider.value = 0f;
                index = 0;
                money = Mathf.RoundToInt(_advertiseDataList[0].cost);
                people = Mathf.RoundToInt((float)_advertiseDataList[0].coverage);
                _currentAdvertiseId = 0;
            }

            // The fee is written to CalculationController and read back, so enterPrice holds
            // whatever value that property stores.
            enterPrice = Mathf.RoundToInt(roomMin + indexTmp * roomDelta);
            CalculationController.EntryFee = enterPrice;
            enterPrice = CalculationController.EntryFee;

            UpdatePeople();
            WindowsController.Instance.ThemeSelectionWindow.SetCrowd();

            // The tip appears only when the snapped position differs from the last one seen.
            if (_cashedSliderValue != _slider.value)
            {
                _cashedSliderValue = _slider.value;
                TipController.ShowTip(TipController.TipMessageE.GradeMarketing);
            }
        }

        /// <summary>
        /// Spreads maxSteps points evenly from 0 to 1 inclusive; the last point is exactly 1
        /// because it divides by maxSteps - 1.
        /// </summary>
        private void InitRange()
        {
            for (float i = 0; i < this.maxSteps; i++)
            {
                _rangeStep[(int)i] = i / (maxSteps-1);
            }
        }

        /// <summary>
        /// Orders sprites by local y, lowest first.
        /// </summary>
        public static int SortVertical(UISprite a, UISprite b)
        {
            return a.cachedTransform.localPosition.y.CompareTo(b.cachedTransform.localPosition.y);
        }

        /// <summary>
        /// Tints each crowd sprite by height and raises draw depths so lower sprites sit in front.
        /// </summary>
        private void InitCrowd()
        {
            UISprite[] allCrowd = _crowdContainer.GetComponentsInChildren<UISprite>();

            float maxValue = 0;
            float minValue = float.MaxValue;
            for (int i = 0; i < allCrowd.Length; i++)
            {
                if (allCrowd[i].cachedTransform.localPosition.y > maxValue)
                {
                    maxValue = allCrowd[i].cachedTransform.localPosition.y;
                }
                if (allCrowd[i].cachedTransform.localPosition.y < minValue)
                {
                    minValue = allCrowd[i].cachedTransform.localPosition.y;
                }
            }

            for (int i = 0; i < allCrowd.Length; i++)
            {
                // t is 0 for the highest sprite (far colour) and 1 for the lowest (near colour).
                float t = (maxValue - allCrowd[i].cachedTransform.localPosition.y) / (maxValue - minValue);
                allCrowd[i].color = Color.Lerp(_crowdFarColor, _crowdNearColor, t);
            }
            _crowdList.AddRange(allCrowd);
            _crowdList.Sort(SortVertical);
            // After the ascending sort, the highest sprite gets depth +1 and the lowest gets
            // +Count; with three sprites the increments are 3, 2 and 1 from bottom to top.
            for (int i = _crowdList.Count - 1; i >= 0; i--)
            {
                _crowdList[i].depth += (_crowdList.Count - i);
            }
        }

        /// <summary>
        /// Fades a sprite fully in or out over half a second.
        /// </summary>
        private void ShowSprite(UISprite sprite, bool state)
        {
            float toAlpha = state ? 1f : 0f;
            FadeSprite(sprite, 0.5f, toAlpha);
        }

        /// <summary>
        /// Kills running tweens on the sprite first so fades do not fight, then tweens alpha while
        /// keeping its RGB. Scale snaps toward zero for any alpha below 1 and back to one
        /// otherwise, over 0.115 seconds.
        /// </summary>
        private void FadeSprite(UISprite sprite, float speed, float alpha)
        {
            HOTween.Kill(sprite);
            HOTween.To(
                sprite,
                speed,
                new TweenParms()
                    .Prop("color", new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha))
                    .Ease(EaseType.Linear));

            Vector3 toScale = (alpha < 1f) ? new Vector3(0f, 0f, 0f) : new Vector3(1f, 1f, 1f);
            HOTween.To(
                sprite.transform,
                0.115f,
                new TweenParms()
                    .Prop("localScale", toScale)
                    .Ease(EaseType.Linear)
            );
        }

        /// <summary>
        /// Shows the fee as a formatted number followed by a dollar sign, then plays a short
        /// wiggle.
        /// </summary>
        private void SetMoneySpent(int money)
        {
            _moneyText.text = ThemeSelectionWindow.NumericFormatOut(money) + "$";

            // Update money wiggle.
            if (_moneyText == null)
            {
                return;
            }

            if (_moneyText.cachedTransform == null)
            {
                return;
            }

            // The wiggle moves the label to 2 units up in 0.05 s, then back to local origin in 0.1
            // s, so the label rests at its parent's origin.
            HOTween.To(
                _moneyText.cachedTransform,
                0.05f,
                new TweenParms().
                Prop("localPosition", new Vector3(0f, 2f, 0f)).
                OnComplete(() =>
                {
                    if (_moneyText.cachedTransform == null)
                    {
                        return;
                    }

                    HOTween.To(
                        _moneyText.cachedTransform,
                        0.1f,
                        new TweenParms().Prop("localPosition", new Vector3(0f, 0f, 0f)));
                }));
        }

        /// <summary>
        /// The shown count is first adjusted by the day event for invited people, so it can differ
        /// from the value passed in.
        /// </summary>
        private void SetCrowdCount(int count)
        {
            int countTmp = DayEventsController.ProcessValueByDay(count, DayEventsController.DayEventType.InvitedPeopleCount);
            _crowdText.text = ThemeSelectionWindow.NumericFormatOut(countTmp);

            HOTween.To(
                _crowdText.cachedTransform,
                0.05f,
                new TweenParms().
                Prop("localPosition", new Vector3(0f, 2f, 0f)).
                OnComplete(() =>
                {
                    if (_crowdText.cachedTransform == null)
                    {
                        return;
                    }

                    HOTween.To(
                        _crowdText.cachedTransform,
                        0.1f,
                        new TweenParms().Prop("localPosition", new Vector3(0f, 0f, 0f)));
                }));
        }

        public void MinusClickAction()
        {
            // Snapping to a step happens afterwards in OnChangeSlider, registered on the slider's
            // onChange.
            _slider.value -= 2f / _advertiseDataList.Count;
        }

        public void PlusClickAction()
        {
            _slider.value += 1f / _advertiseDataList.Count;
        }

        /// <summary>
        /// Releases the button hooks and drops widget references; after this UpdatePeople returns
        /// at once because _marketingPanel is null.
        /// </summary>
        public void Destruct()
        {
            _plusButton.Destruct();
            _minusButton.Destruct();

            _marketingPanel = null;
            _slider = null;

            _moneyLabel = null;
            _moneyText = null;
            _crowdLabel = null;
            _crowdText = null;

            commonCountTxt = null;
            blueCountTxt = null;
            yellowCountTxt = null;
            redCountTxt = null;
            velvetCountTxt = null;
        }

        public int currentCostIndex = 0;
        /// <summary>
        /// Recomputes per-grade attendance for the current fee, pushes spawn counts to
        /// CalculationController and refreshes the grade labels and total crowd.
        /// </summary>
        public void UpdatePeople()
        {
            if (_marketingPanel == null)
                return;

            // Fills the fee range if it is still empty before the fee is used below.
            RetrieveEntryFee();

            float tmp1 = _advertiseDataList[0].cost + 0.1f;
            float bellowZeroTmp1 = peopleMoneyPrew[1];
            float tmp1Coeff = Mathf.Abs(enterPrice - tmp1);
            tmp1Coeff = Mathf.Min(bellowZeroTmp1, tmp1Coeff);
            // Shared attendance factor: higher crowd index means fewer fans. Index 0 gives 1 -
            // 1/27, about 0.963; index 10 gives 1 - 11/27, about 0.593.
            float topZeroTmp = 1.0f - (((float)currentCostIndex * 1) + 1) / 27.0f;

            float tmp2 = _advertiseDataList[0].cost;
            float bellowZeroTmp2 = peopleMoneyPrew[2];
            float tmp2Coeff = Mathf.Abs(enterPrice - tmp2);
            tmp2Coeff = Mathf.Min(bellowZeroTmp2, tmp2Coeff);
            float topZeroTmp2 = topZeroTmp;

            float tmp3 = _advertiseDataList[0].cost;
            float bellowZeroTmp3 = peopleMoneyPrew[3];
            float tmp3Coeff = Mathf.Abs(enterPrice - tmp3);
            tmp3Coeff = Mathf.Min(bellowZeroTmp3, tmp3Coeff);
            float topZeroTmp3 = topZeroTmp;

            float tmp4 = _advertiseDataList[0].cost;
            float bellowZeroTmp4 = peopleMoneyPrew[4];
            float tmp4Coeff = Mathf.Abs(enterPrice - tmp4);
            tmp4Coeff = Mathf.Min(bellowZeroTmp4, tmp4Coeff);
            float topZeroTmp4 = topZeroTmp;

            float tmp5 = _advertiseDataList[0].cost;
            float bellowZeroTmp5 = peopleMoneyPrew[5];
            float tmp5Coeff = Mathf.Abs(enterPrice - tmp5);
            tmp5Coeff = Mathf.Min(bellowZeroTmp5, tmp5Coeff);
            float topZeroTmp5 = topZeroTmp;

            // Each grade's fan count is scaled by that factor and rounded to a whole number.
            float commonCount = Mathf.Round(PlayerDataController.GetPlayerData().GetFansCnt(PeopleGradeE.Common) * topZeroTmp);

            float blueCount = Mathf.Round(PlayerDataController.GetPlayerData().GetFansCnt(PeopleGradeE.Blue) * topZeroTmp2);
            float yellowCount = Mathf.Round(PlayerDataController.GetPlayerData().GetFansCnt(PeopleGradeE.Yellow) * topZeroTmp3);
            float redCount = Mathf.Round(PlayerDataController.GetPlayerData().GetFansCnt(PeopleGradeE.Red) * topZeroTmp4);
            float velvetCount = Mathf.Round(PlayerDataController.GetPlayerData().GetFansCnt(PeopleGradeE.Velvet) * topZeroTmp5);

            // Any non-Common day removes Common fans; Red and Velvet days also remove Blue and
            // Yellow fans.
            CalendarDay.ColorE currentDayColor = CalendarDataController.GetChoosedDayColor();
            if (currentDayColor != CalendarDay.ColorE.Common)
                commonCount = 0;
            if (currentDayColor == CalendarDay.ColorE.Red || currentDayColor == CalendarDay.ColorE.Velvet)
            {
                commonCount = 0;
                blueCount = 0;
                yellowCount = 0;
            }

            // Cached for SetCrowdLabelCount, which adds zone counts to labels only for non-auto
            // parties.
            _isAutoParty = _themeSelectionWindow.IsAutoParty;

            float maxCount = CalculationController.MaxVisitorsBasedOnPlace;
            // For non-auto parties the total also includes zone fans summed over every grade.
            float totalCnt = commonCount + blueCount + yellowCount + redCount + velvetCount + ((!_isAutoParty) ? GetTotalPossibleFans() : 0);
            _peopleToSpawnG1 = Mathf.RoundToInt(commonCount * 1) + ((!_isAutoParty) ? CalculationController.GetCountFromZoneFunDict(PeopleGradeE.Common) : 0);
            _peopleToSpawnG2 = Mathf.RoundToInt(blueCount * 1) + ((!_isAutoParty) ? CalculationController.GetCountFromZoneFunDict(PeopleGradeE.Blue) : 0);
            _peopleToSpawnG3 = Mathf.RoundToInt(yellowCount * 1) + ((!_isAutoParty) ? CalculationController.GetCountFromZoneFunDict(PeopleGradeE.Yellow) : 0);
            _peopleToSpawnG4 = Mathf.RoundToInt(redCount * 1) + ((!_isAutoParty) ? CalculationController.GetCountFromZoneFunDict(PeopleGradeE.Red) : 0);
            _peopleToSpawnG5 = Mathf.RoundToInt(velvetCount * 1) + ((!_isAutoParty) ? CalculationController.GetCountFromZoneFunDict(PeopleGradeE.Velvet) : 0);
            // The spawn list is cleared first, then filled with one entry per grade.
            CalculationController.ClearSpawnPeople();
            CalculationController.AddPeopleToSpawn(PeopleGradeE.Common, _peopleToSpawnG1);
            CalculationController.AddPeopleToSpawn(PeopleGradeE.Blue, _peopleToSpawnG2);
            CalculationController.AddPeopleToSpawn(PeopleGradeE.Yellow, _peopleToSpawnG3);
            CalculationController.AddPeopleToSpawn(PeopleGradeE.Red, _peopleToSpawnG4);
            CalculationController.AddPeopleToSpawn(PeopleGradeE.Velvet, _peopleToSpawnG5);

            // Labels show the base count; SetCrowdLabelCount appends zone fans separately.
            SetCrowdLabelCount(commonCountTxt, Mathf.RoundToInt(commonCount * 1), PeopleGradeE.Common);
            SetCrowdLabelCount(blueCountTxt, Mathf.RoundToInt(blueCount * 1), PeopleGradeE.Blue);
            SetCrowdLabelCount(yellowCountTxt, Mathf.RoundToInt(yellowCount * 1), PeopleGradeE.Yellow);
            SetCrowdLabelCount(redCountTxt, Mathf.RoundToInt(redCount * 1), PeopleGradeE.Red);
            SetCrowdLabelCount(velvetCountTxt, Mathf.RoundToInt(velvetCount * 1), PeopleGradeE.Velvet);

            // Replaces the text set by SetMoneySpent with the fee as CalculationController reports
            // it, dollar sign in front.
            _moneyText.text = "$" + CalculationController.EntryFeeModed;

            SetCrowdCount((int) totalCnt);
            // The same total shown in the crowd label becomes the possible visitor count.
            CalculationController.Instance.totalPossibleVisitors = (int) totalCnt;
        }

        /// <summary>
        /// Sums zone fans over every grade; a grade missing from the dictionary adds 0 because
        /// TryGetValue leaves count at its default.
        /// </summary>
        private float GetTotalPossibleFans()
        {
            float summ = 0;
            foreach (PeopleGradeE item in Enum.GetValues(typeof(PeopleGradeE)))
            {
                int count = 0;
                CalculationController.Instance.ZoneFansDict.TryGetValue(item, out count);

                summ += count;
            }

            return summ;
        }

        /// <summary>
        /// Writes the base count, and for non-auto parties appends positive zone fans, for example
        /// "12+3".
        /// </summary>
        private void SetCrowdLabelCount(UILabel label, float count, PeopleGradeE crowdKey)
        {
            if (label == null)
                return;

            label.text = count.ToString();

            if (_isAutoParty)
                return;

            int zoneCount = CalculationController.GetCountFromZoneFunDict(crowdKey);
            if (zoneCount > 0)
            {
                label.text += $"+{zoneCount}";
            }
        }

        /// <summary>
        /// Reloads min and max fee when their sum is zero, using CalculationController's room type;
        /// a null room entry leaves them unchanged, and steps and delta are not touched.
        /// </summary>
        private void RetrieveEntryFee()
        {
            if (roomMin + roomMax == 0f)
            {
                RoomData data = PartyData.GetRoomData(CalculationController.CurrentRoomType);

                if (data != null)
                {
                    roomMin = data.entry_fee_min;
                    roomMax = data.entry_fee_max;
                }
            }
        }
    }
}
