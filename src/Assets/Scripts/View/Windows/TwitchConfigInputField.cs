/*
 * Holds Twitch settings edited in a config form as static fields, so every instance and every
 * caller shares one set of values. Each Update method stores one form value. Save copies some of
 * those values into GameOptionsController and asks it to persist its options. OpenGetOauthURL
 * opens an external page in the system browser.
 */
using System;
using Assets.Scripts.Controllers.Engine;
using UnityEngine;
using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Utilites;

namespace Assets.Scripts.View.Windows
{
    public class TwitchConfigInputField : MonoBehaviour
    {
        /// <summary>
        /// These are defaults only; nothing in this class loads them from saved options.
        /// </summary>
        public static bool TwitchEnable = false;
        public static bool TwitchEnableOfflineMode = false;
        public static bool TwitchEnableServerMode = false;
        public static string TwitchOAuth;
        public static string TwitchNickname;

        public static string TwitchChanel;

        public static bool TwitchChatEnable = false;
        public static bool TwitchPanelTop = false;

        public void OnStart()
        {
        }
        
        public static void UpdateInputOauth(string value)
        {
            TwitchOAuth = value;
        }

        public static void UpdateInputNickname(string value)
        {
            TwitchNickname = value;
            // Setting the nickname also sets the channel to the same value; this class has no
            // setter of its own for the channel.
            TwitchChanel = value;
        }

        public static void UpdateEnableTwitch(bool value)
        {
            TwitchEnable = value;
        }

        public static void UpdateEnableTwitchOfflineMode(bool value)
        {
            TwitchEnableOfflineMode = value;
        }
        
        public static void UpdateEnableTwitchServerMode(bool value)
        {
            TwitchEnableServerMode = value;
        }

        public static void UpdateEnableTwitchChat(bool value)
        {
            TwitchChatEnable = value;
        }

        public static void UpdateTwitchPanelTop(bool value)
        {
            TwitchPanelTop = value;
        }

        /// <summary>
        /// Only the enable, offline and chat flags plus OAuth and nickname are passed on; server
        /// mode, panel position and channel stay in these fields.
        /// </summary>
        public static void Save()
        {
            GameOptionsController.Instance.SetTwitchEnable(TwitchEnable);
            GameOptionsController.Instance.SetTwitchOfflineEnable(TwitchEnableOfflineMode);
            GameOptionsController.Instance.SetTwitchChatEnable(TwitchChatEnable);
            GameOptionsController.Instance.TwitchOauth = TwitchOAuth;
            // The nickname is lower-cased before it is stored, so it must have been set first,
            // because ToLower on null throws.
            GameOptionsController.Instance.TwitchNickName = TwitchNickname.ToLower();
            GameOptionsController.Instance.SaveGameOptions();
        }

        public static void OpenGetOauthURL()
        {
            Application.OpenURL("http://twitchapps.com/tmi/");
        }
    }
}
