/*
 * Manages the row of party theme posters in the theme selection window. At construction it creates
 * one ThemePoster per PartyData theme plus Next and Back posters, then hands them all to a
 * GroupsController on the grid and hides them. SetActiveTheme unlocks posters for the chosen
 * calendar day and decides which are available. UpdateActiveList then records which posters are on
 * screen. MoveNextTheme, MoveBackTheme and ActivateOnClickTheme work only on that active list
 * through _currentThemeIndex. ShowPosters and HidePosters scale the posters in and out, and
 * ShowPosters can click a theme by itself when the current room runs an auto-party.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    /// <summary>
    /// компонент-класс выбора темы для вечеринки
    /// </summary>
    public class ThemeChoose
    {
        /// <summary>
        /// список постеров 
        /// </summary>
        private List<ThemePoster> _themeList = new List<ThemePoster>();
        public GameObject clip;
        private UIPanel _buttonsPanel;
        private UILabel _noProposalLabel;
        private ButtonBase _mainPosterButton;
        private ButtonBase _startPosterButton;
        private UIScrollView _scrollView;
        private UIGrid _grid;
        private System.Action _posterAction;
        private GroupsController _groupController;
        private HintPosters _hintPosters;
        /// <summary>
        /// Index into _themeActiveList for navigation. It wraps at both ends in ChangeHoverButton
        /// and is reset to 0 each time the posters are shown.
        /// </summary>
        private int _currentThemeIndex;
        /// <summary>
        /// Posters from _themeList whose IsShow is set, in the same order, rebuilt by
        /// UpdateActiveList.
        /// </summary>
        private List<ThemePoster> _themeActiveList = new List<ThemePoster>();
        private GameObject _noProposal;
        /// <summary>
        /// True while the posters are up, so ShowPosters does nothing when they are already shown.
        /// </summary>
        private bool _isShowPosters;
        public GameObject lockerIcon;

        public ThemeChoose(GameObject Clip, WindowBase Window)
        {
            clip = Clip;
            GameObject scrollV = GOManager.GetChildByName(clip, "Horizontal");
            _scrollView = GOManager.GetChildByName(scrollV, "Scroll View").GetComponent<UIScrollView>();
            _noProposal = GOManager.GetChildByName(_scrollView.gameObject, "NoProposal");
            _noProposalLabel = GOManager.GetChildByName(_noProposal, "Label").GetComponent<UILabel>();
            _noProposalLabel.text = Lang.Transl("you have no appropriate themes for this audience");
            _grid = GOManager.GetChildByName(_scrollView.gameObject, "Grid").GetComponent<UIGrid>();
            LoadObjectsToMemory();
            ShowAllShadow(false);
            // The GroupsController gets the full list, with the Next and Back posters last,
            // together with the value 10.
            _groupController
                = new GroupsController(_themeList, _grid, 10);
            GameObject hp = GOManager.GetChildByName(clip, "HintPoster");
            _hintPosters = new HintPosters(hp);
            // Posters start collapsed to zero scale, with no animation.
            HidePosters();
        }

        public void HidePosters()
        {
            // Set here because the instant path of ScaleThemePosters returns before it updates the
            // flag.
            _isShowPosters = false;
            ScaleThemePosters(false, null, true);
        }

        public void ShowPosters()
        {
            if (!_isShowPosters)
            {
                // This setup runs when the first poster tween finishes, not after all of them.
                ScaleThemePosters(true, () =>
                    {
                        DeselectAll();
                        _currentThemeIndex = 0;
                        ///Проверяем является ли вечеринка автопати
                        AutoPartyData autoparty
                            = PlayerDataController.Instance.GetAutoPatyByLoc(
                                PartyData.GetRoomData(
                                    WindowsController.Instance.ThemeSelectionWindow.CurrentRoomType));
                        ///Если да то сразу нажимаем на тему
                        if (autoparty != null)
                        {
                            // When the current room has an auto-party, the on-screen poster whose
                            // theme id equals the auto-party theme is clicked as if by the user.
                            // If no such poster is on screen, nothing is clicked, but the window
                            // is still marked as auto-party and its toggle refreshed.
                            ThemePoster poster
                                = _themeActiveList.FirstOrDefault(party =>
                                                         party.GetData().id
                                                         == (int) autoparty.ThemeType);
                            if (poster!=null)
                            {
                                poster.ClickAction();
                            }
                            WindowsController.Instance.ThemeSelectionWindow.IsAutoParty = true;

                            WindowsController.Instance.ThemeSelectionWindow.UpdateAutoPartyToggle();

                        }
                    });
            }
            
        }

        public void DeHoveredAll()
        {
            _themeActiveList.ForEach(e => e.OnHoverExit());
        }

        /// <summary>
        /// Wraps the index in place: with 5 active posters, -1 becomes 4 and 5 becomes 0. On an
        /// empty list it returns at once and leaves the index as it is. Every active poster gets a
        /// hover exit before the chosen one gets a hover enter, so only one looks hovered.
        /// </summary>
        private void ChangeHoverButton(ref int index)
        {
            if (_themeActiveList.Count <= 0)
            {
                return;
            }
            if (index < 0)
            {
                index = _themeActiveList.Count - 1;
            }
            else if (index > (_themeActiveList.Count - 1))
            {
                index = 0;
            }
            DeHoveredAll();
            _themeActiveList[index].OnHoverEnter();
        }

        public void MoveNextTheme()
        {
            _currentThemeIndex++;
            ChangeHoverButton(ref _currentThemeIndex);
        }

        public void MoveBackTheme()
        {
            _currentThemeIndex--;
            ChangeHoverButton(ref _currentThemeIndex);
        }

        public void ActivateOnClickTheme()
        {
            DeHoveredAll();
            // Expects _currentThemeIndex to point into _themeActiveList, as the move methods and
            // ShowPosters keep it.
            _themeActiveList[_currentThemeIndex].ClickAction();
        }

        /// <summary>
        /// Установка тем вечеринок
        /// в зависимости от открытого дня
        /// </summary>
        public void SetActiveTheme(List<int> themesActiveList)
        {
            // Every poster, Next and Back included, is locked and loses its new-content label
            // first. Only themes in the given list that match today's color end up unlocked.
            LockedAllTheme();
            HideAllNewContentLabel();
            CalendarDay.ColorE dClr = CalendarDataController.GetChoosedDayColor();
            bool isAutoPaty
                = PlayerDataController.Instance.IsAutoPatyLoc(
                    PartyData.GetRoomData(
                        WindowsController.Instance.ThemeSelectionWindow.CurrentRoomType));
            for (int i = 0; i < themesActiveList.Count; i++)
            {
                ThemeSelectionWindow.ThemeTypeE themeActiveType = (ThemeSelectionWindow.ThemeTypeE) themesActiveList[i];
                ThemePoster poster = _themeList.Find(e => e.GetThemeType() == themeActiveType);
                if (poster == null)
                {
                    continue;
                }
                // A theme is skipped unless its dayType string equals the name of the chosen day's
                // color.
                if (poster.GetData().dayType != dClr.ToString()) continue;
                poster.isLocked = false;
                bool isNewContent = false;
                // TryGetValue leaves isNewContent false when the id is missing. The new label
                // therefore shows both for ids absent from the dictionary and for ids stored as
                // false.
                PlayerDataController.GetPlayerData().GetNewThemeDic().TryGetValue(poster.GetData().id, out isNewContent);
                if(!isNewContent) poster.ShowNewContentLabel(true);
                ///Проверка активности конкретно темы
                bool IsAutoPartyTheme
                    = PlayerDataController.Instance.IsAutoPatyTheme(poster);
                ///Проверка если совпадает с выбранной темой
                if (poster.GetThemeType() == PlayerDataController.GetPlayerData().LastThemeType
                    /// Если уже вызывали один раз вечеринку
                    || PlayerDataController.GetPlayerData().IsCondactedAutoParty(poster.GetThemeType())
                    ///Если темы в автопоиске
                    || IsAutoPartyTheme)
                {
                    // A theme that was the last theme, already ran as an auto-party, or is in the
                    // auto-party search is normally unavailable and shadowed. It stays available
                    // only when the current room is an auto-party room and this theme is itself an
                    // auto-party theme.
                    if (isAutoPaty && IsAutoPartyTheme!=false)
                    {
                        poster.SetUnavailable(false);
                    }
                    else
                    {
                        poster.SetUnavailable(true);
                        poster.ShowShadow(true);
                    }
                }
                else
                {
                    poster.SetUnavailable(false);
                }
            }
            // The no-proposal message appears when no poster in _themeList is unlocked after the
            // loop.
            _noProposal.SetActive(_themeList.Find(e => !e.isLocked) == null);
            _groupController.UpdateLocked(_themeList);
            // Rebuilds the navigation list from the posters' IsShow flags once the group
            // controller has been updated.
            UpdateActiveList();
        }

        public void UpdateActiveList()
        {
            _themeActiveList.Clear();
            _themeActiveList.AddRange(_themeList.Where(e=>e.IsShow));
        }

        private void HideAllNewContentLabel()
        {
            for (int i = 0; i < _themeList.Count; i++)
            {
                _themeList[i].ShowNewContentLabel(false);
            }
        }

        private void LockedAllTheme()
        {
            for (int i = 0; i < _themeList.Count; i++)
            {
                _themeList[i].isLocked = true;
            }
        }

        /// <summary>
        /// подгрузка префабов всех постеров тем вечеринок
        /// </summary>
        private void LoadObjectsToMemory()
        {
            GameObject themeTemplate = Resources.Load("Windows/ThemeSelectionWindow/Themes/tmTemplate") as GameObject;
            GameObject gonext = Resources.Load("Windows/ThemeSelectionWindow/Themes/tmNext") as GameObject;
            GameObject goback = Resources.Load("Windows/ThemeSelectionWindow/Themes/tmBack") as GameObject;
            // Builds one poster per theme entry in the PartyData dictionary, in dictionary order,
            // and each starts locked.
            List<int> ids = PartyData.GetThemesDataDic().Select(e => e.Value.id).ToList();
            for (int i = 0; i < ids.Count; i++)
            {
                ThemePoster poster
                 = new ThemePoster(
                        NGUITools.AddChild(_grid.gameObject, themeTemplate), (ThemeSelectionWindow.ThemeTypeE)ids[i], false);
                poster.isLocked = true;
                _themeList.Add(poster);
            }
            // Next and Back come from their own prefabs, carry type None and are added after every
            // theme poster, so they sit at the end of _themeList.
            ThemePoster posterNext = new ThemePoster(
                NGUITools.AddChild(_grid.gameObject, gonext), ThemeSelectionWindow.ThemeTypeE.None, true);
            posterNext.isNextButton = true;
            posterNext.UpdateLabel();
            _themeList.Add(posterNext);
            ThemePoster posterBack = new ThemePoster(
                NGUITools.AddChild(_grid.gameObject, goback), ThemeSelectionWindow.ThemeTypeE.None, true);
            posterBack.isBackButton = true;
            posterBack.UpdateLabel();
            _themeList.Add(posterBack);
        }

        public void DeselectAll()
        {
            _themeList.ForEach(e => e.Selected = false);
        }

        public string GetSpriteName(ThemeSelectionWindow.ThemeTypeE themeType)
        {
            ThemePoster poster = _themeList.Find(e => e.GetThemeType() == themeType);
            if (poster!=null)
            {
                return poster.GetSpriteName();
            }
            // Returns an empty string when no poster has that theme type.
            return string.Empty;
        }

        public void ShowAllShadow(bool state)
        {
            _themeList.ForEach(e => e.ShowShadow(state));
        }

        public void SetHit(string text, Color clr, Vector3 localPos, bool show = true)
        {
            // Positions, fills, colors and then shows or hides the one shared hint.
            _hintPosters.SetLocalPosition(localPos);
            _hintPosters.SetText(text);
            _hintPosters.SetColor(clr);
            _hintPosters.Show(show);
        }

        public void ScaleThemePosters(bool up,System.Action OnComplete=null,bool instance = false)
        {
            // Instant mode sets every poster and the group controller's Next and Back clips to the
            // target scale. It then returns without touching _isShowPosters.
            Vector3 toScale = !up ? new Vector3(0f, 0f, 0f) : new Vector3(1f, 1f, 1f);
            if (instance)
            {
                for (int i = 0; i < _themeList.Count; i++)
                {
                    _themeList[i].clip.transform.localScale = toScale;
                }
                _groupController.GetNextButton().clip.transform.localScale = toScale;
                _groupController.GetBackButton().clip.transform.localScale = toScale;
                return;
            }
            else
            {
                for (int i = 0; i < _themeList.Count; i++)
                {
                    // Selected posters scale to 1.18 times the target, the same enlarged scale
                    // PosterBase gives a selected poster.
                    float sc = !_themeList[i].Selected ? 1f : 1.18f;
                    // Each tween starts after a random delay of up to 0.15 s, so the posters do
                    // not move in step.
                    HOTween.To(_themeList[i].clip.transform, 0.2f, new TweenParms().Prop("localScale", toScale*sc).Ease(EaseType.EaseInSine)
                        .OnComplete(() =>
                        {
                            // All callbacks share the captured OnComplete parameter. Clearing it
                            // after the first call makes the caller's action run once, when the
                            // earliest tween finishes.
                            if (OnComplete != null)
                            {
                                OnComplete.Invoke();
                                OnComplete = null;
                            }
                        }).Delay(Random.Range(0f,0.15f)));
                }
            }
            _isShowPosters = up;
        }

        public void Destruct()
        {
            _posterAction = null;
            _grid = null;
            _scrollView = null;
            // Destroys every poster, Next and Back included, along with its button and clip.
            _themeList.ForEach(e=>e.Destruct());
            _buttonsPanel = null;
        }
    }
}
