/*
 * Other settings page with a single tips toggle. The toggle's callback stores the value, saves the
 * options and rescales NGUI.
 */
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.OptionsWindow;
using UnityEngine;

public class OptionsOther : OptionsPanelBase
{
    OptionsNode tipsEnable;

    public OptionsOther(GameObject clip, OptionsWindow.OptionPanelE panel) : base(clip, panel)
    {
    }

    protected override void Init()
    {
        base.Init();

        tipsEnable = AddOptionNode(GOManager.GetChildByName(clip, "TipsEnable"), "TipsEnable", null);
        tipsEnable.SetToggleValue(GameOptionsController.Instance.TipsEnable);
        tipsEnable.OnToggleChange(() =>
        {
            GameOptionsController.Instance.TipsEnable = tipsEnable.GetToggleValue();
            GameOptionsController.Instance.UpdateGameOptions();
            // Called after the setting has been saved.
            ResolutionController.ChangeScaleNgui(true);
        });
    }

    /// <summary>
    /// Adds nothing beyond the base teardown.
    /// </summary>
    public override void Destruct()
    {
        base.Destruct();
    }
}
