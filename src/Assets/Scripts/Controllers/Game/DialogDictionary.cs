/*
 * Maps dialog keys to the text shown on screen, with keys spelled like the DialogEnum member names
 * so that an enum value's name can be used for the lookup. A shared instance is built when the
 * class is first used, but the public constructor also lets other code build separate copies.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;

namespace Assets.Scripts.Controllers.Game
{
    public class DialogDictionary
    {
        public Dictionary<string, string> dialogDictionary = new Dictionary<string, string>();

        private static DialogDictionary _instance = new DialogDictionary();
        public static DialogDictionary Instance
        {
            get{ return _instance; }
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so a duplicate entry here would make
        /// construction fail. The No and Random enum members have no entry.
        /// </summary>
        public DialogDictionary()
        {
            dialogDictionary.Add("Hi", "Hi");
            dialogDictionary.Add("HowAreYou", "How are you?");
            dialogDictionary.Add("WhatsNew", "What is new?");

            dialogDictionary.Add("IMissYou", "I miss you!");
            dialogDictionary.Add("WaitForMe", "Wait for me!");
            dialogDictionary.Add("Why", "Why...");
            // This key matches the enum name "OhNo", so a lookup by that name finds it.
            dialogDictionary.Add("OhNo", "Oh no...");

            dialogDictionary.Add("IGotYou", "I got you!");
            dialogDictionary.Add("YouAreFast", "You Are Fast");
            dialogDictionary.Add("IAmSickOfYou", "I'm sick of you!");

            dialogDictionary.Add("IAmLeaving", "I'm leaving!");
            dialogDictionary.Add("IAmSoTired", "I'm so tired!");
        }
    }
}
