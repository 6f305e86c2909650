/*
 * Language selection page. Each row's click stores a language code in langCur and opens the exit
 * warning window with UpdateOptions as its callback. UpdateOptions applies the code only if it
 * differs from the saved language, and then reloads the main menu.
 */
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.OptionsWindow;
using System;
using UnityEngine;
using Assets.Scripts.Workshop;

public class OptionsLanguage : OptionsPanelBase
{
    /// <summary>
    /// The constructor body assigns this after the base constructor has already run Init. That is
    /// harmless because the row callbacks only read and write it later, on click.
    /// </summary>
    private string langCur;

    public OptionsLanguage(GameObject clip, OptionsWindow.OptionPanelE panel) : base(clip, panel)
    {
        langCur = GameOptionsController.Instance.Language;
    }

    protected override void Init()
    {
        base.Init();

        OptionsNode opEN = AddOptionNode(GOManager.GetChildByName(clip, "EN"), "EN", () =>
        {
            langCur = "en";
            ShowWarning();
        });

        OptionsNode opRU = AddOptionNode(GOManager.GetChildByName(clip, "RU"), "RU", () =>
        {
            langCur = "ru";
            ShowWarning();
        });

        OptionsNode opDE = AddOptionNode(GOManager.GetChildByName(clip, "DE"), "DE", () =>
        {
            langCur = "de";
            ShowWarning();
        });

        OptionsNode opRO = AddOptionNode(GOManager.GetChildByName(clip, "RO"), "RO", () =>
        {
            langCur = "ro";
            ShowWarning();
        });

        OptionsNode opES = AddOptionNode(GOManager.GetChildByName(clip, "ES"), "ES", () =>
        {
            langCur = "es";
            ShowWarning();
        });

        OptionsNode opFR = AddOptionNode(GOManager.GetChildByName(clip, "FR"), "FR", () =>
        {
            langCur = "fr";
            ShowWarning();
        });

        OptionsNode opUA = AddOptionNode(GOManager.GetChildByName(clip, "UA"), "UA", () =>
        {
            langCur = "ua";
            ShowWarning();
        });

        OptionsNode opJP = AddOptionNode(GOManager.GetChildByName(clip, "JP"), "JP", () =>
        {
            langCur = "jp";
            ShowWarning();
        });

        // The child name "PT_BR" and the label key "PT-BR" differ, and the stored code is "pt-br".
        OptionsNode opPT_BR = AddOptionNode(GOManager.GetChildByName(clip, "PT_BR"), "PT-BR", () =>
        {
            langCur = "pt-br";
            ShowWarning();
        });

        OptionsNode opSM_CH = AddOptionNode(GOManager.GetChildByName(clip, "SM_CH"), "SM_CH", () =>
        {
            langCur = "sm-ch";
            ShowWarning();
        });
    }

    /// <summary>
    /// The language changes only if the warning window calls UpdateOptions.
    /// </summary>
    void ShowWarning()
    {
        WindowsController.Instance.ExitWarningWindow.ShowMessage(ExitWarningWindow.MessageTypeE.ChangeLanguage, UpdateOptions);
    }

    void UpdateOptions()
    {
        // Choosing the current language does nothing, so no reload happens.
        if (GameOptionsController.Instance.Language.Equals(langCur))
        {
            return;
        }
        // The setting and PartyData are updated and the options are saved through
        // UpdateGameOptions before the main menu reloads.
        GameOptionsController.Instance.Language = langCur;

        PartyData.ChanageLanguage(langCur);
        GameOptionsController.Instance.UpdateGameOptions();
        WindowsController.LoadMainMenu();
    }
}
