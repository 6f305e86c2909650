/*
 * Chooses which button-sign map, keyboard or Xbox gamepad, the game's prompts use, and answers
 * every IInputButtonSign query by forwarding it to that map. Init builds both maps, starts on the
 * keyboard and runs a device check at once. It then hands CheckCurrentInputSystem to FrameCreator
 * so the check repeats, throttled by a DelayActionController. A switch happens only when the
 * detected type differs from the current one, and then the GUI and the grade location window
 * redraw their signs. Init must run before any getter, because currentInput stays null until then.
 */
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.InputButton;
using static Assets.Scripts.Controllers.Npc.SignBase;
using Assets.Scripts.Workshop;
using InControl;
using UnityEngine;

namespace Assets.Scripts.Controllers.InputButton
{
    public class InputButtonSignController : MonoBehaviour, IInputButtonSign
    {
        public enum InputTypeTypeE
        {
            Keyboard,
            XboxGamepad
        }

        /// <summary>
        /// Tracked apart from currentInput so SetInputSystem can skip calls that would change
        /// nothing.
        /// </summary>
        private InputTypeTypeE currentInputType;
        private IInputButtonSign currentInput;

        private IInputButtonSign keyboardInput;
        private IInputButtonSign xboxGamepadInput;

        /// <summary>
        /// Throttles the repeated device check; CheckCurrentInputSystem returns early whenever no
        /// action is available.
        /// </summary>
        private readonly DelayActionController delayAction = new DelayActionController(15);

        /// <summary>
        /// One shared object created by the static initializer with new rather than found in a
        /// scene; Instance always returns it.
        /// </summary>
        private static readonly InputButtonSignController _instance = new InputButtonSignController();

        public void Init()
        {
            keyboardInput = new KeyboardButtons();
            xboxGamepadInput = new XboxGamepadButtons();
            currentInput = keyboardInput;
            // Because the type starts as Keyboard, the check below changes nothing, and sends no
            // GUI update, unless a gamepad is active.
            currentInputType = InputTypeTypeE.Keyboard;
            CheckInputSystem();
            FrameCreator.AddNormal(CheckCurrentInputSystem);
        }

        public void SetInputSystem(InputTypeTypeE inputType)
        {
            // Skips the GUI refresh on every check in which the device has not changed.
            if (!currentInputType.Equals(inputType))
            {
                SetNewInputType(inputType);
            }
        }

        public static InputButtonSignController Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Each getter forwards to the current map, so its answer changes as soon as the input type
        /// switches.
        /// </summary>
        public StateAnimationTypeE GetPutObjectButtonSign()
        {
            return currentInput.GetPutObjectButtonSign();
        }

        public StateAnimationTypeE GetPickObjectButtonSign()
        {
            return currentInput.GetPickObjectButtonSign();
        }

        public StateAnimationTypeE GetSupplyTableButtonSign()
        {
            return currentInput.GetSupplyTableButtonSign();
        }

        public StateAnimationTypeE GetActivateLightButtonSign()
        {
            return currentInput.GetActivateLightButtonSign();
        }

        public StateAnimationTypeE GetDanceButtonSign()
        {
            return currentInput.GetDanceButtonSign();
        }

        public StateAnimationTypeE GetShowPanelButtonSign()
        {
            return currentInput.GetShowPanelButtonSign();
        }

        public StateAnimationTypeE GetChangeCategoryButtonLeftSign()
        {
            return currentInput.GetChangeCategoryButtonLeftSign();
        }

        public StateAnimationTypeE GetChangeCategoryButtonRightSign()
        {
            return currentInput.GetChangeCategoryButtonRightSign();
        }

        public StateAnimationTypeE GetSelectItemButtonSign()
        {
            return currentInput.GetSelectItemButtonSign();
        }

        public StateAnimationTypeE GetSelectPersonButtonSign()
        {
            return currentInput.GetSelectPersonButtonSign();
        }

        public StateAnimationTypeE GetStartPartyButtonSign()
        {
            return currentInput.GetStartPartyButtonSign();
        }

        public StateAnimationTypeE GetShowPersonHudSign()
        {
            return currentInput.GetShowPersonHudSign();
        }

        public StateAnimationTypeE GetSkipSelectPersonButtonSign()
        {
            return currentInput.GetSkipSelectPersonButtonSign();
        }

        public StateAnimationTypeE GetSellItemButtonSign()
        {
            return currentInput.GetSellItemButtonSign();
        }

        public StateAnimationTypeE GetRotateItemButtonSign()
        {
            return currentInput.GetRotateItemButtonSign();
        }

        public StateAnimationTypeE GetChangeGradeLeftButtonSign()
        {
            return currentInput.GetChangeGradeLeftButtonSign();
        }

        public StateAnimationTypeE GetChangeGradeRightButtonSign()
        {
            return currentInput.GetChangeGradeRightButtonSign();
        }

        public StateAnimationTypeE GetShowFeedPanelButtonSign()
        {
            return currentInput.GetShowFeedPanelButtonSign();
        }

        private void SetNewInputType(InputTypeTypeE inputType)
        {
            switch (inputType)
            {
                case InputTypeTypeE.Keyboard:
                    currentInput = keyboardInput;
                    currentInputType = inputType;
                    App.View.Gui.UpdateCurrentInputSignAnimation();
                    break;
                case InputTypeTypeE.XboxGamepad:
                    currentInput = xboxGamepadInput;
                    currentInputType = inputType;
                    App.View.Gui.UpdateCurrentInputSignAnimation();
                    break;
                // Reached only by an enum value outside the two named types; it falls back to the
                // keyboard map but still records the given type.
                default:
                    currentInput = keyboardInput;
                    currentInputType = inputType;
                    App.View.Gui.UpdateCurrentInputSignAnimation();
                    break;
            }
            // Runs after the GUI update, once currentInput already holds the new map.
            UpdateNguiSigns();
        }

        public void UpdateNguiSigns()
        {
            if (WindowsController.Instance.ToolSelectorGameWindow != null &&
                WindowsController.Instance.ToolSelectorGameWindow.IsInit)
            {
            }
            // Only a grade location window that exists and reports IsInit has its signs refreshed.
            if (WindowsController.Instance.GradeLocationWindow != null &&
                WindowsController.Instance.GradeLocationWindow.IsInit)
            {
                WindowsController.Instance.GradeLocationWindow.UpdateSigns();
            }
        }

        private void CheckCurrentInputSystem()
        {
            if (!delayAction.ActionAvailable())
            {
                return;
            }

            CheckInputSystem();
        }

        private void CheckInputSystem()
        {
            // Any active InControl device other than InputDevice.Null selects the Xbox map,
            // whatever the device model; otherwise the keyboard map is used.
            if (InputManager.ActiveDevice != null && InputManager.ActiveDevice != InputDevice.Null)
            {
                SetInputSystem(InputTypeTypeE.XboxGamepad);
            }
            else
            {
                SetInputSystem(InputTypeTypeE.Keyboard);
            }
        }
    }
}
