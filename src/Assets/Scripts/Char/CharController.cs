/*
 * Turns the keyboard and the Horizontal/Vertical axes into static fields that other code reads
 * after each UpdateCode call. Init clears the flags and axes but keeps keyPressSequence. Space,
 * LeftShift and Q count while held; E, R, F, L and T count only on the frame they go down.
 */
using UnityEngine;

namespace Assets.Scripts.Char
{
    /// <summary>
    /// The player's input state, read from Input once a frame by UpdateCode: the action flags,
    /// the movement axes (arrows, WASD or the Horizontal/Vertical axes) and the letters typed.
    /// </summary>
    public static class CharController
    {
        public static bool Attack, Sprint, Dance, Use, PickBody, UseItem, UseLight, UseTable, Walk;
        public static float Hor, Vert;
        public static string keyPressSequence = string.Empty;

        public static void Init()
        {
            Attack = Sprint = Dance = Use = PickBody = UseItem = UseLight = UseTable = Walk = false;
            Hor = Vert = 0f;
        }

        public static void UpdateCode()
        {
            Hor = Axis("Horizontal", KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
            Vert = Axis("Vertical", KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
            Walk = Hor != 0f || Vert != 0f;
            Attack = Input.GetKey(KeyCode.Space);
            Sprint = Input.GetKey(KeyCode.LeftShift);
            Dance = Input.GetKey(KeyCode.Q);
            Use = Input.GetKeyDown(KeyCode.E);
            PickBody = Input.GetKeyDown(KeyCode.R);
            UseItem = Input.GetKeyDown(KeyCode.F);
            UseLight = Input.GetKeyDown(KeyCode.L);
            UseTable = Input.GetKeyDown(KeyCode.T);
            // Several letters pressed on one frame are appended in alphabetical order, not in the
            // order they were pressed.
            for (KeyCode key = KeyCode.A; key <= KeyCode.Z; key++)
            {
                if (Input.GetKeyDown(key))
                    keyPressSequence += key.ToString();
            }
            // Keeps only the last 20 letters, so a 23-letter sequence drops its first 3.
            if (keyPressSequence.Length > 20)
                keyPressSequence = keyPressSequence.Substring(keyPressSequence.Length - 20);
        }

        /// <summary>
        /// The raw axis and both key pairs add up before clamping. With the axis at 1 and D held
        /// the sum is 2, which clamps to 1. Holding right and left together cancels to the axis
        /// value.
        /// </summary>
        private static float Axis(string axis, KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
        {
            float value = Input.GetAxisRaw(axis);
            if (Input.GetKey(plus) || Input.GetKey(plus2))
                value += 1f;
            if (Input.GetKey(minus) || Input.GetKey(minus2))
                value -= 1f;
            return Mathf.Clamp(value, -1f, 1f);
        }
    }
}
