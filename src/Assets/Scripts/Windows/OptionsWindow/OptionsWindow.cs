using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

namespace Assets.Scripts.Windows.OptionsWindow
{
    /// <summary>
    /// The main menu's options window: the main panel lists the sections; language, other
    /// settings and cheats swap in as panels of this window, while video and audio open the title
    /// screen's options menu (which shows the main menu again when it closes).
    /// </summary>
    public class OptionsWindow : WindowBase
    {
        public enum OptionPanelE
        {
            Main,
            VideoAudio,
            Language,
            OtherSettings,
            Cheat
        }

        private List<OptionsPanelBase> _panels = new List<OptionsPanelBase>();
        private OptionPanelE _currentPanel = OptionPanelE.Main;
        private ButtonBase _backButton;

        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/OptionsWindow/OptionsWindow")).GetComponent<UIPanel>();
            base.Init(panel, windowtid);

            GameObject content = DragContent.gameObject;
            UILabel title = GOManager.GetChildByName(content, "TitleLabel").GetComponent<UILabel>();
            title.text = Lang.Transl("options").ToUpper();

            _panels.Add(new OptionsMain(GOManager.GetChildByName(content, "OptionsMain"), OptionPanelE.Main));
            _panels.Add(new OptionsLanguage(GOManager.GetChildByName(content, "OptionsLanguage"), OptionPanelE.Language));
            _panels.Add(new OptionsOther(GOManager.GetChildByName(content, "OptionsOther"), OptionPanelE.OtherSettings));
            _panels.Add(new OptionsCheat(GOManager.GetChildByName(content, "OptionsCheat"), OptionPanelE.Cheat));

            _backButton = AddButton(GOManager.GetChildByName(content, "BackButton").GetComponent<UIButton>(), BackButtonClick, "button");
            _backButton.SetLabel(Lang.Transl("Back").ToUpper());

            ShowOptionPanel(OptionPanelE.Main);
            SetPosition(Vector3.zero);
            return this;
        }

        /// <summary>
        /// Each opening starts at the main panel.
        /// </summary>
        public override void ShowInWindow(Action onShow = null)
        {
            ShowOptionPanel(OptionPanelE.Main);
            base.ShowInWindow(onShow);
        }

        public void ShowOptionPanel(OptionPanelE panelType)
        {
            if (panelType == OptionPanelE.VideoAudio)
            {
                HideOutWindow(null);
                App.View.Gui.TitleScrn.ShowOptions();
                return;
            }

            _currentPanel = panelType;
            _panels.ForEach(e => e.SetActive(e.panelType == panelType));
        }

        /// <summary>
        /// From a section it goes back to the main panel; from the main panel it closes the window
        /// and shows the main menu again.
        /// </summary>
        public void BackButtonClick()
        {
            if (_currentPanel != OptionPanelE.Main)
            {
                ShowOptionPanel(OptionPanelE.Main);
                return;
            }

            HideOutWindow(null);
            if (WindowsController.Instance.MainMenu != null)
                WindowsController.Instance.MainMenu.ShowInWindow(null);
        }

        public override void Destruct()
        {
            _panels.ForEach(e => e.Destruct());
            _panels.Clear();
            base.Destruct();
        }
    }
}
