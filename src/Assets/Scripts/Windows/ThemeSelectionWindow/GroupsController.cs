/*
 * Pages a list of theme posters into groups that a UIGrid shows one at a time, with shared Next
 * and Back posters for paging. The constructor and UpdateLocked both convert the posters and call
 * Init. Init pulls out the two buttons, hides everything, hooks the grid's reposition callback and
 * calls UpdateGroup, which splits the unlocked posters into pages and shows the first. NextGroup
 * and BackGroup move _currentGroup, show that page, then refresh the theme chooser of the
 * ThemeSelectionWindow. Reposition lays out every page from the same origin, so pages overlap and
 * only the shown one is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class GroupsController
    {
        private List<PosterBase> _itemsList = new List<PosterBase>();
        /// <summary>
        /// Each inner list is one page: its unlocked posters plus the shared _next and/or _back
        /// entries, so those two objects can sit in several pages at once.
        /// </summary>
        private List<List<PosterBase>> _groupList = new List<List<PosterBase>>();
        private UIGrid _grid;
        private int _currentGroup;

        private PosterBase _next;
        private PosterBase _back;

        /// <summary>
        /// Total cells per page; Reposition uses half of it as the column count, so 10 gives 5
        /// columns.
        /// </summary>
        public int _countVisible;

        public GroupsController(List<ThemePoster> list, UIGrid grid, int countVisible)
        {
            _itemsList = ConvertThemePosterToBase(list);
            _grid = grid;
            _countVisible = countVisible;
            Init();
        }

        private void Init()
        {
            // The list must contain posters flagged as next and back buttons; Find returns null
            // otherwise and the OnClickAction calls below would throw.
            _next = _itemsList.Find(e => e.isNextButton);
            _back = _itemsList.Find(e => e.isBackButton);
            _next.OnClickAction(NextGroup);
            _back.OnClickAction(BackGroup);
            for (int i = 0; i < _itemsList.Count; i++)
            {
                _itemsList[i].Show(false);
            }
            // The buttons are taken out of _itemsList so UpdateGroup does not page them as
            // ordinary posters; they are added to pages separately.
            _itemsList.Remove(_next);
            _itemsList.Remove(_back);
            // Whenever the grid repositions its children, OnGridReposition reapplies the per-page
            // layout over it.
            _grid.onReposition = OnGridReposition;
            UpdateGroup();
        }

        public void UpdateLocked(List<ThemePoster> list)
        {
            _itemsList.Clear();
            _itemsList = ConvertThemePosterToBase(list);
            Init();
        }

        /// <summary>
        /// Copies the references into a new list, so removing the buttons from _itemsList leaves
        /// the caller's list unchanged.
        /// </summary>
        private List<PosterBase> ConvertThemePosterToBase(List<ThemePoster> themeList)
        {
            List<PosterBase> list = new List<PosterBase>();

            for (int i = 0; i < themeList.Count; i++)
            {
                PosterBase base2 = themeList[i];
                list.Add(base2);
            }
            return list;
        }

        public PosterBase GetNextButton() { return _next; }

        public PosterBase GetBackButton() { return _back; }

        private void OnGridReposition()
        {
            _groupList.ForEach(e => Reposition(e, _countVisible / 2));
        }

        private void UpdateGroup()
        {
            _groupList.Clear();
            int countGroup = 0;
            int countItem = 0;

            _groupList.Add(new List<PosterBase>());

            // Locked posters are left out of every page.
            List<PosterBase> tmpList = _itemsList.Where(e => e.isLocked == false).ToList();

            while (tmpList.Count > 0)
            {
                // Page 0 takes up to 9 posters and later pages up to 8, but a single remaining
                // poster may join a full page instead of opening a new one. With 11 unlocked
                // posters, page 0 gets 9 and page 1 gets 2; with 10, all of them land on page 0;
                // with none, page 0 stays empty.
                if (countItem < 8 || (countItem < 9 && countGroup == 0) || (countItem < 10 && tmpList.Count == 1))
                {
                    PosterBase item = tmpList.First();
                    _groupList[countGroup].Add(item);
                    tmpList.Remove(item);
                    countItem++;
                }
                else
                {
                    // Nothing is taken in this pass; the loop retries the same poster with
                    // countItem reset.
                    _groupList.Add(new List<PosterBase>());
                    countItem = 0;
                    countGroup++;
                }
            }

            // Page 0 gets Next only when another page exists, giving it 9 posters plus Next.
            if (_groupList.Count > 1)
            {
                _groupList[0].Add(_next);
            }
            for (int i = 1; i < _groupList.Count; i++)
            {
                // Only pages before the last can hold exactly 8 here, because a page closes at 8
                // only while more than one poster remains; those get Back first and Next last, and
                // the last page gets only Back.
                if (_groupList[i].Count == 8 && i != _groupList.Count - 1)
                {
                    _groupList[i].Add(_next);
                    _groupList[i].Insert(0, _back);
                }
                else
                    _groupList[i].Insert(0, _back);
            }
            _currentGroup = 0;
            ShowGroup(_currentGroup);
        }

        public void HideAllGroup()
        {
            for (int i = 0; i < _groupList.Count; i++)
            {
                for (int j = 0; j < _groupList[i].Count; j++)
                {
                    _groupList[i][j].Show(false);
                }
            }
        }

        public void ShowGroup(int index)
        {
            // Hiding every page first also hides the buttons, which belong to several pages,
            // before the chosen page shows them again.
            HideAllGroup();
            for (int i = 0; i < _groupList[index].Count; i++)
            {
                _groupList[index][i].Show(true);
            }
            Reposition(_groupList[index], _countVisible / 2);
        }

        public void NextGroup()
        {
            if (_currentGroup + 1 < _groupList.Count)
            {
                _currentGroup++;
                ShowGroup(_currentGroup);
                if (WindowsController.Instance.ThemeSelectionWindow != null && WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose() != null)
                {
                    WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().ScaleThemePosters(false, null, true);
                    WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().ScaleThemePosters(true, null, false);
                }
                DehoverGroup(_currentGroup);

                Workshop.WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().UpdateActiveList();
            }
        }

        /// <summary>
        /// SendMessage calls any OnHover(false) handler on each clip of the page, buttons included,
        /// so the newly shown items start un-hovered.
        /// </summary>
        private void DehoverGroup(int index)
        {
            _groupList[index].ForEach(e => e.clip.SendMessage("OnHover", false));
        }

        public void BackGroup()
        {
            // Page 0 has no Back button, but this bound still keeps _currentGroup from going
            // negative.
            if (_currentGroup > 0)
            {
                _currentGroup--;
                ShowGroup(_currentGroup);
                if (WindowsController.Instance.ThemeSelectionWindow != null && WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose() != null)
                {
                    WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().ScaleThemePosters(false, null, true);
                    WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().ScaleThemePosters(true, null, false);
                }

                DehoverGroup(_currentGroup);
                Workshop.WindowsController.Instance.ThemeSelectionWindow.GetThemeChoose().UpdateActiveList();
            }
        }

        /// <summary>
        /// Places items left to right and starts a new row after widthCount columns; with
        /// widthCount 5 the sixth item lands at (0, -cellHeight). A widthCount of 1 or less puts
        /// every item in its own row.
        /// </summary>
        private void Reposition(List<PosterBase> list, int widthCount)
        {
            int height = 0; 
            int width = 0;  

            for (int i = 0; i < list.Count; i++)
            {
                list[i].clip.transform.localPosition = new UnityEngine.Vector3(width * _grid.cellWidth, -height * _grid.cellHeight);

                if (width < widthCount - 1)
                {
                    width++;
                }
                else
                {
                    width = 0;
                    height++;
                }
            }
        }
    }
}
