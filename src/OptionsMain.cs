/*
 * Root options page. Its video/audio, language and other rows each ask the options window to show
 * another panel. A cheats row is added only when the test data's CheatForQuests is set; otherwise
 * the "Cheats" child is hidden.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.OptionsWindow;
using UnityEngine;
using Assets.Scripts.Workshop;

public class OptionsMain : OptionsPanelBase
{
    public OptionsMain(GameObject clip, OptionsWindow.OptionPanelE panel) : base(clip, panel)
    {
    }

    protected override void Init()
    {
        base.Init();
        AddOptionNode(GOManager.GetChildByName(clip, "VideoAudio"), "videoAudio", VideoAudioClick);
        AddOptionNode(GOManager.GetChildByName(clip, "Language"), "Language", LanguageClick);
        AddOptionNode(GOManager.GetChildByName(clip, "Other"), "Other", OtherSettingsClick);

        // This is looked up up front so it can be deactivated when cheats are off.
        GameObject cheats = GOManager.GetChildByName(clip, "Cheats");
        if (PlayerDataController.GetTestData().CheatForQuests)
        {
            AddOptionNode(GOManager.GetChildByName(clip, "Cheats"), "Cheats", CheatsClick);
        }
        else
        {
            cheats.SetActive(false);
        }
    }

    void VideoAudioClick()
    {
        WindowsController.Instance.OptionsWindow.ShowOptionPanel(OptionsWindow.OptionPanelE.VideoAudio);
    }

    void CheatsClick()
    {
        WindowsController.Instance.OptionsWindow.ShowOptionPanel(OptionsWindow.OptionPanelE.Cheat);
    }

    void LanguageClick()
    {
        WindowsController.Instance.OptionsWindow.ShowOptionPanel(OptionsWindow.OptionPanelE.Language);
    }

    void OtherSettingsClick()
    {
        WindowsController.Instance.OptionsWindow.ShowOptionPanel(OptionsWindow.OptionPanelE.OtherSettings);
    }
}
