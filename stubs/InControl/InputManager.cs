// Stand-in for InControl (InControl): the game-pad input manager; no device is ever attached, so nothing is pressed.
namespace InControl
{
    public static class InputManager
    {
        /// <summary>The device last used; with no device attached it is InputDevice.Null, never null.</summary>
        public static InputDevice ActiveDevice
        {
            get { return InputDevice.Null; }
        }
    }

    public class InputDevice
    {
        /// <summary>The device that stands for "no device": not attached, every control at rest.</summary>
        public static readonly InputDevice Null = new InputDevice();

        public bool IsAttached { get; private set; }

        public InputControl Action1 { get; } = new InputControl();
        public InputControl Action2 { get; } = new InputControl();
        public InputControl Action4 { get; } = new InputControl();
        public InputControl LeftTrigger { get; } = new InputControl();
        public InputControl RightBumper { get; } = new InputControl();
        public InputControl AnyButton { get; } = new InputControl();
        public InputControl LeftStickX { get; } = new InputControl();
        public InputControl LeftStickY { get; } = new InputControl();
        public InputControl LeftStickUp { get; } = new InputControl();
        public InputControl LeftStickDown { get; } = new InputControl();
        public TwoAxisInputControl LeftStick { get; } = new TwoAxisInputControl();
        public TwoAxisInputControl RightStick { get; } = new TwoAxisInputControl();
        public TwoAxisInputControl DPad { get; } = new TwoAxisInputControl();

        public bool MenuWasPressed { get; private set; }
        public bool StartWasPressed { get; private set; }
        public bool BackWasPressed { get; private set; }
    }

    /// <summary>One button or axis. Its state changes only when a device reports input, and none does.</summary>
    public class InputControl
    {
        public float Value { get; private set; }
        public bool IsPressed { get { return Value != 0f; } }
        public bool WasPressed { get; private set; }

        public static implicit operator bool(InputControl control)
        {
            return control.IsPressed;
        }

        public static implicit operator float(InputControl control)
        {
            return control.Value;
        }
    }

    /// <summary>A stick or D-pad, by its four directions.</summary>
    public class TwoAxisInputControl
    {
        public InputControl Up { get; } = new InputControl();
        public InputControl Down { get; } = new InputControl();
        public InputControl Left { get; } = new InputControl();
        public InputControl Right { get; } = new InputControl();
    }
}
