/*
 * Shows a block of console text on a prefab-backed screen. InitChilds finds the label under
 * Camera/MainScreen inside the screen's clip. ShowConsole writes the text and then shows the
 * screen, and HideAndReturn clears the text and hides it.
 */
using App.View.Screens;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace App.View.Interface
{
    public class ConsoleScreen:ScreenComponent
    {
        private GameObject _mainPanel;
        private UILabel _consoleCodeLabel;

        public ConsoleScreen():base(string.Empty, 0)
        {
            
        }

        public override void PreInit()
        {
            // Names the asset-bundle prefab this screen is built from: bundle "screen", prefab
            // "ConsoleScreen".
            SetBundlPrefab("screen", "ConsoleScreen");
        }

        /// <summary>
        /// The order matters. InitLabel searches under _mainPanel, so InitMainPanel has to run
        /// first.
        /// </summary>
        protected override void InitChilds()
        {
            InitMainPanel();
            InitLabel();
        }

        private void InitMainPanel()
        {
            var cameraGo = GameObjectManager.GOManager.GetChildByName(_clip, "Camera");
            _mainPanel = GameObjectManager.GOManager.GetChildByName(cameraGo, "MainScreen");
        }

        private void InitLabel()
        {
            _consoleCodeLabel = GameObjectManager.GOManager.GetChildByName(_mainPanel, "ConsoleCodeLabel").GetComponent<UILabel>();
        }

        public void ShowConsole(string consoleText)
        {
            // The text is set before Show, so the screen never appears with the previous text.
            _consoleCodeLabel.text = consoleText;
            Show();
        }

        public void HideAndReturn()
        {
            // Clearing the text before hiding leaves the label empty until the next ShowConsole
            // call.
            _consoleCodeLabel.text = string.Empty;

            Hide();
        }
    }
}
