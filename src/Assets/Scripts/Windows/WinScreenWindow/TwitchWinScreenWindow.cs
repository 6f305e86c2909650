/*
 * Builds a win-screen window from a prefab placed under the object tagged "NguiRootWin". It fills
 * the left scroll grid with one item per user, sorted by Badge from highest to lowest, and wires a
 * Next button that destroys all windows. Init must run first, because it creates the button that
 * Destruct releases. Showing the window registers InputUpdate with FrameCreator, so a controller
 * Action1 press works like clicking Next. Hiding the window or calling Destruct unregisters it,
 * and hover on Next switches the cursor between Normal and Active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Data;
using Assets.Scripts.AppData;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using InControl;
using UnityEngine;

namespace Assets.Scripts.Windows.WinScreenWindow
{
	public class TwitchWinScreenWindow : WindowBase
	{
		ButtonBase _nextButton;
        UIScrollView _scrollView;
        UIGrid _grid;

        int _startLevel;

        public TwitchWinScreenWindow()
        {
        }

        /// <summary>
        /// Returns null and creates nothing when no object carries the tag. Otherwise it
        /// instantiates the prefab on the "WinScreenUI" layer, passes its UIPanel to the base, and
        /// builds the sections, which all look up children of DragContent. It returns this so
        /// callers can use the result directly.
        /// </summary>
        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            GameObject nguiRoot = GameObject.FindGameObjectWithTag("NguiRootWin");

            if (nguiRoot == null)
            {
                Debug.Log("NguiRootWin = NULL!");
                return null;
            }

            GameObject clip = nguiRoot.AddChild(Resources.Load<GameObject>("Windows/WinScreenWindow/TwitchWinScreenWindow"));
            clip.layer = LayerMask.NameToLayer("WinScreenUI");
            
            UIPanel panel = clip.GetComponent<UIPanel>();

            base.Init(panel, windowtid);

            InitTop();
            InitLeft();
            InitRight();
            InitDown();

            _startLevel = PlayerDataController.GetPlayerData().GetLevel();

            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);

            return this;
        }

        void InitTop()
        {
            GameObject topSide = DragContent.gameObject.GetChildByName("TopSide");
        }

        void InitLeft()
        {
            GameObject leftClip = DragContent.gameObject.GetChildByName("LeftSide");
            GameObject scrollViewClip = leftClip.GetChildByName("Scroll View");
            GameObject gridClip = scrollViewClip.GetChildByName("Grid");

            _scrollView = scrollViewClip.GetComponent<UIScrollView>();
            _grid = gridClip.GetComponent<UIGrid>();

            // OrderByDescending is a stable sort, so users with equal Badge keep their UserList
            // order. For example, badges 3, 5, 3 are shown as 5, then the first 3, then the second
            // 3.
            List<FriendData> users = AppData.AppData.UserList.OrderByDescending(user => user.Badge).ToList();

            for (int i = 0; i < users.Count; i++)
            {
                // The constructor receives the grid object and one user. The created item is not
                // stored, so this window cannot reach the items later.
                TwitchUserItem userItem = new TwitchUserItem(gridClip, users[i]);
            }
        }

        void InitDown()
        {
            GameObject downClip = DragContent.gameObject.GetChildByName("DownSide");

            UIButton nextBtn = downClip.GetChildByName("NextButton").GetComponent<UIButton>();
            // The ButtonBase returned by AddButton is kept so that Destruct can release it.
            _nextButton = AddButton(nextBtn, ClickNextButtonAction, "button");
            _nextButton.SetHoverEnter(NextHoverEnterAction);
            _nextButton.SetHoverExit(NextHoverExitAction);
        }

        void InitRight()
        {
            GameObject rightClip = DragContent.gameObject.GetChildByName("RightSide");
        }

        void ClickNextButtonAction()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);

            WindowsController.DestroyAllWindows();
        }

        void NextHoverExitAction()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        }

        void NextHoverEnterAction()
        {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
        }

        /// <summary>
        /// Runs once per frame only while registered by ShowInWindow. InControl's WasPressed is
        /// true only on the frame the button goes down, so holding Action1 triggers Next once.
        /// </summary>
        void InputUpdate()
        {
            if (InputManager.ActiveDevice != null)
            {
                if (InputManager.ActiveDevice.Action1.WasPressed)
                {
                    ClickNextButtonAction();
                }
            }
        }

        public override void ShowInWindow(Action onShow = null)
        {
            base.ShowInWindow(onShow);

            FrameCreator.AddNormal(InputUpdate);
        }

        public override void HideOutWindow(Action onHide = null)
        {
            base.HideOutWindow(onHide);
            
            FrameCreator.RemoveNormal(InputUpdate);
        }

        public override void Destruct()
        {
            base.Destruct();

            // Removes the per-frame callback again, so destroying the window without hiding it
            // first still stops the input polling.
            FrameCreator.RemoveNormal(InputUpdate);

            _nextButton.Destruct();
        }
	}
} 
