/*
 * Turns keyboard keys, mouse movement and InControl gamepad input into navigation for the current
 * MenuContext and an optional SubmenuContext. Init registers Update with FrameCreator. Each tick,
 * Update refreshes the active device, honours a one-frame skip and flags mouse control when the
 * pointer moves, then turns raw input into at most one MenuActionE and applies it. The confirm,
 * secondary forward and back buttons are read directly in Update and clicked on the menu. With a
 * gamepad attached, stick navigation only fires again after the stick returns near the centre, so
 * holding it does not move the selection every frame.
 */
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.View.Menu;
using UnityEngine;
using System;

namespace Assets.Scripts.Controllers.Game
{
    public class MenuInputManager : MonoBehaviour
    {
        public enum MenuActionE
        {
            no,
            next,
            previous,
            submenuNext,
            submenuPrevious,
            select,
            back
        }

        public App.View.Interface.MenuContext menu;

        public SubmenuContext subMenu;

        private static MenuInputManager instance = new MenuInputManager();


        private bool menuWasUpdated;

        private bool submenuWasUpdated;

        public bool mouseControl;

        public Vector3 mousePosition;

        private InControl.InputDevice _gamepad;

		/// <summary>
		/// Set by SetSkipFrame; the next Update clears it and returns early, so input on that frame
		/// is ignored.
		/// </summary>
		private bool skipFrame=false;

		/// <summary>
		/// Navigation latch: HandleMenuAction clears it after taking an action, and
		/// ObtainMenuActionFromRawInput sets it again when no gamepad is attached or when both
		/// stick axes are under 0.2.
		/// </summary>
		private bool canBeUpdated =  true;
        private bool _updown=true;
        private bool _leftright=true;


        public System.Collections.Generic.List<MenuActionE> menuActions = new System.Collections.Generic.List<MenuActionE>();

        public static MenuInputManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void SetMenuContext(App.View.Interface.MenuContext m)
        {
            menu = m;
        }

        public void SetSubmenuContext(SubmenuContext m)
        {
            subMenu = m;
        }

        public void Init()
        {
            FrameCreator.AddNormal(Update);
            mousePosition = Input.mousePosition;

            _gamepad = InControl.InputManager.ActiveDevice;

        }

        private void Update()
        {
            if (menu == null)
            {
                return;
            }

            // Read again each frame so a device that is connected or switched after Init is used.
            _gamepad = InControl.InputManager.ActiveDevice;

            if (skipFrame)
            {
                skipFrame = false;
                return;
            }


            // Any pointer movement switches mouseControl on; nothing in this class turns it off
            // again.
            if (mousePosition != Input.mousePosition)
            {
                mousePosition = Input.mousePosition;
                mouseControl = true;
            }

			menuWasUpdated = false;

				submenuWasUpdated = false;


				// The raw reader queues an action and the handler uses it in the same frame, so
				// this order has to stay.
				ObtainMenuActionFromRawInput();
				HandleMenuAction();

			



				if ((Input.GetKeyDown(KeyCode.Q)||(CheckGamepad()&&_gamepad.Action4.WasPressed)))
				{

					if (menu.GetForwardButton2() != null)
					{

						menu.GetForwardButton2().OnClick();

					}
				}

				// Enter, Space or gamepad Action1 clicks the selected button and falls back to the
				// forward button when none is selected.
				if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) ||(CheckGamepad()&&_gamepad.Action1.WasPressed)))
				{

					if (menu.GetSelectedButton() != null)
					{

						menu.GetSelectedButton().OnClick();

					}

					else if (menu.GetForwardButton() != null)
					{

						menu.GetForwardButton().OnClick();

					}
				}

				if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)||(CheckGamepad()&&_gamepad.Action2.WasPressed)	||(CheckGamepad()&&_gamepad.MenuWasPressed) ))
				{
                // When the menu has no back button, the input continues the game from the pause
                // screen; if the game is paused, IgnorePauseCheck and IgnoreControllCheck are set
                // first.
                if (menu == null || menu.GetBackButton() == null)
                {
                    if (GameController.Instance.Paused)
                    {
						GameController.Instance.IgnorePauseCheck = true;
						GameController.Instance.IgnoreControllCheck = true;
                    }
					GamePauseScreenMenu.OnClickContinue();
                }

					// An open submenu comes first: back deselects its buttons, exits it and clears
					// subMenu, and the menu's own back button is not clicked.
					if (subMenu != null)
					{
						subMenu.DeselectButtons();
						subMenu.ExitSubmenu();
						subMenu = null;
					}
					else 
					if (menu != null && menu.GetBackButton() != null)
					{

						menu.GetBackButton().OnClick();
					}
				}

        }

        public bool IsActiveMenu()
        {
            return (menu != null);
        }




        public void ObtainMenuActionFromRawInput()
        {
			if (CheckGamepad())
			{
				// Dead zone: the latch reopens only when both axes are within ±0.2.
				if ((Math.Abs(_gamepad.LeftStickX) < 0.2) && (Math.Abs(_gamepad.LeftStickY) < 0.2))
				{

					canBeUpdated = true;
				}
			}

			if (!CheckGamepad())
			{

				canBeUpdated = true;
			}

			float Leftx=0;
			float Lefty=0;

			if (CheckGamepad())
			{
				Leftx = _gamepad.LeftStickX;
				Lefty = _gamepad.LeftStickY;

			}

			float absx = Math.Abs(Leftx);
			float absy = Math.Abs(Lefty);


			// The larger axis wins and must pass ±0.5. Example: a stick at (0.3, −0.8) has absy >
			// absx and Lefty < −0.5, so only lhordown is true.
			bool lhorup = (absy > absx && Lefty > 0.5f);
			bool lhordown = (absy > absx && Lefty < -0.5f);
			bool lvertleft = (absx > absy && Leftx < -0.5f);
			bool lvertright = (absx > absy && Leftx > 0.5f);


			// Submenu checks come before menu moves, so with a submenu open the right arrow, D-pad
			// right or stick change its value; D still moves the menu.
			bool submenuRightButton =  (subMenu != null && (Input.GetKeyDown(KeyCode.RightArrow)|| (CheckGamepad()&&_gamepad.DPad.Right.WasPressed) || lvertright));
            if (submenuRightButton)
            {
                menuActions.Add(MenuActionE.submenuNext);
                return;
            }

            bool rightButton1 = (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)|| lhordown ||( CheckGamepad()&&_gamepad.DPad.Down.WasPressed));
            bool rightButton2 = (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)|| lvertright || (CheckGamepad()&&_gamepad.DPad.Right.WasPressed));
			bool rightButton=rightButton1||rightButton2;

            // When IsHorisontalMenu returns true, only the second group counts, so Down, S and
            // downward stick or D-pad are ignored.
            if (menu.IsHorisontalMenu())
                rightButton = rightButton2;

            if (rightButton)
            {
                menuActions.Add(MenuActionE.next);
                return;
            }

            bool submenuLeftButton = (subMenu != null && (Input.GetKeyDown(KeyCode.LeftArrow)|| ( CheckGamepad()&&_gamepad.DPad.Left.WasPressed) ||lvertleft));
            if (submenuLeftButton)
            {
                menuActions.Add(MenuActionE.submenuPrevious);
                return;
            }

            bool leftButton1 = (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)|| lhorup || (CheckGamepad()&&_gamepad.DPad.Up.WasPressed));
            bool leftButton2 = (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) || lvertleft|| (CheckGamepad()&&_gamepad.DPad.Left.WasPressed));
			bool leftButton=leftButton1||leftButton2;

            if (menu.IsHorisontalMenu())
                leftButton = leftButton2;

            if (leftButton)
            {
                menuActions.Add(MenuActionE.previous);
                return;
            }

            // F is a select key here as well as Enter; Enter also clicks in Update, which reads it
            // separately.
            bool selectButton = (Input.GetKeyDown(KeyCode.F)) || Input.GetKeyDown(KeyCode.Return) || (CheckGamepad()&&_gamepad.Action1.WasPressed);
            if (selectButton)
            {
                menuActions.Add(MenuActionE.select);
                return;
            }
        }

        public void HandleMenuAction()
        {
            MenuActionE menuAction = MenuActionE.no;

			if (!canBeUpdated)
			{

				menuActions.Clear();
				return;
			}


			// Only the first queued action is used and the rest are dropped; the latch then
			// closes.
			if (menuActions.Count > 0)
			{
				menuAction = menuActions[0];
				menuActions.Clear();
				canBeUpdated = false;
			}


            if (menuAction.Equals(MenuActionE.no))
            {
                return;
            }

            // An action with no case here, such as select, is still used up and still closes the
            // latch.
            switch (menuAction)
            {
                case MenuActionE.submenuNext: HandleSubmenuMenuActionNext(); break;
                case MenuActionE.submenuPrevious: HandleSubmenuActionPrevious(); break;
                case MenuActionE.next: HandleMenuActionNext(); break;
                case MenuActionE.previous: HandleMenuActionPrevious(); break;
            }
        }

        public void HandleMenuActionNext()
        {
            if (menu != null)
            {
                menu.SelectNextButton();
            }
           
            
            return;
        }

        public void HandleMenuActionPrevious()
        {
            if (menu != null)
            {
                menu.SelectPrevButton();
            }
           
            return;
        }

        public void HandleSubmenuMenuActionNext()
        {
            if (subMenu != null)
            {
                subMenu.NextValue();
            }
            return;
        }

        public void HandleSubmenuActionPrevious()
        {
            if (subMenu != null)
            {
                subMenu.PreviousValue();
            }
            return;
        }


        private bool CheckGamepad()
        {
            if (_gamepad != null)
			{
				// InControl's InputDevice.Null placeholder counts as no gamepad, and so does a
				// device that is not attached.
				if (_gamepad != InControl.InputDevice.Null)
				{
					if (_gamepad.IsAttached)
					{
                        return true;
					}
				}
			}

            return false;
        }

		internal void SetSkipFrame()
		{
			skipFrame = true;
		}
    }
}
