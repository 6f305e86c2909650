/*
 * Groups the dialog choices for each situation as nested enums. Every enum starts with No and
 * Random, so those take the values 0 and 1, and Why and OhNo appear in two of the enums.
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    [Serializable]
    public class DialogEnum
    {
        public enum Common {No, Random, Hi, HowAreYou, WhatsNew}
        public enum AdmirerBefore {No, Random, IMissYou, WaitForMe, Why, OhNo}
        public enum AdmirerReach { No, Random, IGotYou, YouAreFast, Why, OhNo}
        public enum AdmirerAfter { No, Random, Enough, IAmSickOfYou, IAmLeaving, IAmSoTired }

        /// <summary>
        /// The shared instance holds no state of its own.
        /// </summary>
        private static DialogEnum _instance = new DialogEnum();
        public static DialogEnum Instance
        {
            get{ return _instance; }
        }

        public DialogEnum()
        {
        }
    }
}
