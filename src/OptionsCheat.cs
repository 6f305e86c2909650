/*
 * Cheat options page. Four toggles mirror GameOptionsController flags, and three rows choose
 * starting money, fans and level from fixed string lists. Each row is first synced from the
 * current setting and then gets a callback that writes the user's change back. Value rows store
 * the chosen string parsed with Convert.ToInt32. An index lookup matches the saved number against
 * the list and falls back to 0 when it is not found.
 */
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.OptionsWindow;
using System;
using System.Collections.Generic;
using UnityEngine;

public class OptionsCheat : OptionsPanelBase
{
    /// <summary>
    /// Field initializers run before the base constructor calls Init, so these lists already exist
    /// when Init fills them.
    /// </summary>
    List<string> moneyValuesList = new List<string>();
    List<string> fansValuesList = new List<string>();
    List<string> levelValuesList = new List<string>();

    public OptionsCheat(GameObject clip, OptionsWindow.OptionPanelE panel) : base(clip, panel)
    {
    }

    protected override void Init()
    {
        base.Init();

        // These lists must be filled before SetValueList, which copies them at that moment.
        MoneyValuesInit();
        FansValuesInit();
        LevelValuesInit();

        OptionsNode opCheatModeOn = AddOptionNode(GOManager.GetChildByName(clip, "CheatMode"), "CheatMode", null);
        // The initial value is set before the change callback is registered.
        opCheatModeOn.SetToggleValue(GameOptionsController.Instance.UseCheats);
        opCheatModeOn.OnToggleChange(() =>
        {
            GameOptionsController.Instance.UseCheats = opCheatModeOn.GetToggleValue();
        });

        OptionsNode opAllThemesOn = AddOptionNode(GOManager.GetChildByName(clip, "ThemesOpen"), "ThemesOpen", null);
        opAllThemesOn.SetToggleValue(GameOptionsController.Instance.AllThemesOpen);
        opAllThemesOn.OnToggleChange(() =>
        {
            GameOptionsController.Instance.AllThemesOpen = opAllThemesOn.GetToggleValue();
        });

        OptionsNode opAllPersonOn = AddOptionNode(GOManager.GetChildByName(clip, "PersonsOpen"), "PersonsOpen", null);
        opAllPersonOn.SetToggleValue(GameOptionsController.Instance.AllPersonsOpen);
        opAllPersonOn.OnToggleChange(() =>
        {
            GameOptionsController.Instance.AllPersonsOpen = opAllPersonOn.GetToggleValue();
        });

        OptionsNode opAllLocationsOn = AddOptionNode(GOManager.GetChildByName(clip, "LocationsOpen"), "LocationsOpen", null);
        opAllLocationsOn.SetToggleValue(GameOptionsController.Instance.AllLocationsOpen);
        opAllLocationsOn.OnToggleChange(() =>
        {
            GameOptionsController.Instance.AllLocationsOpen = opAllLocationsOn.GetToggleValue();
        });

        OptionsNode opMoneyStart = AddOptionNode(GOManager.GetChildByName(clip, "MoneyStartCount"), "MoneyStartCount", null);
        opMoneyStart.SetValueList(moneyValuesList);
        // Assigned after SetValueList so the label shows the saved value. The setter does not call
        // the update callback.
        opMoneyStart.currentValueIndex = GetMoneyIndex();
        opMoneyStart.OnValueUpdate(() =>
        {
           // The node's list is a copy of moneyValuesList in the same order, so its index selects
           // the matching string here.
           GameOptionsController.Instance.StartMoneyCount = Convert.ToInt32(moneyValuesList[opMoneyStart.currentValueIndex]);
        });

        OptionsNode opFansStart = AddOptionNode(GOManager.GetChildByName(clip, "FansStartCount"), "FansStartCount", null);
        opFansStart.SetValueList(fansValuesList);
        opFansStart.currentValueIndex = GetFansIndex();
        opFansStart.OnValueUpdate(() =>
        {
            GameOptionsController.Instance.StartFansCount = Convert.ToInt32(fansValuesList[opFansStart.currentValueIndex]);
        });

        OptionsNode opLevelStart = AddOptionNode(GOManager.GetChildByName(clip, "LevelOnStart"), "LevelOnStart", null);
        opLevelStart.SetValueList(levelValuesList);
        opLevelStart.currentValueIndex = GetLevelIndex();
        opLevelStart.OnValueUpdate(() =>
        {
            GameOptionsController.Instance.LevelOnStart = Convert.ToInt32(levelValuesList[opLevelStart.currentValueIndex]);
        });
    }

    public void FixedUpdate()
    {
        FrameCreator.AddFixed(FixedUpdate);
    }

    /// <summary>
    /// Base teardown destroys the rows and the page object, and then FixedUpdate is removed from
    /// FrameCreator's fixed list.
    /// </summary>
    public override void Destruct()
    {
        base.Destruct();
        FrameCreator.RemoveFixed(FixedUpdate);
    }

    /// <summary>
    /// Matches the setting's string form exactly. For example, 25000 becomes "25000", which is
    /// index 1, while an unlisted value such as 1000 gives index 0.
    /// </summary>
    int GetMoneyIndex()
    {
        string opMoney = GameOptionsController.Instance.StartMoneyCount.ToString();
        for (int i = 0; i < moneyValuesList.Count; i++)
        {
            if (opMoney.Equals(moneyValuesList[i]))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same lookup for the starting level: 100 gives index 1, and anything else gives 0.
    /// </summary>
    int GetLevelIndex()
    {
        string opfillLevelOnStart = GameOptionsController.Instance.LevelOnStart.ToString();
        for (int i = 0; i < levelValuesList.Count; i++)
        {
            if (opfillLevelOnStart.Equals(levelValuesList[i]))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same lookup for fans: 500 gives index 3.
    /// </summary>
    int GetFansIndex()
    {
        string opFans = GameOptionsController.Instance.StartFansCount.ToString();
        for (int i = 0; i < fansValuesList.Count; i++)
        {
            if (opFans.Equals(fansValuesList[i]))
            {
                return i;
            }
        }
        return 0;
    }


    /// <summary>
    /// The list order is the order in which a main-button click cycles the values.
    /// </summary>
    void MoneyValuesInit()
    {
        moneyValuesList.Add("0");
        moneyValuesList.Add("25000");
        moneyValuesList.Add("250000000");
    }

    private void LevelValuesInit()
    {
        levelValuesList.Add("0");
        levelValuesList.Add("100");
    }

    void FansValuesInit()
    {
        fansValuesList.Add("0");
        fansValuesList.Add("50");
        fansValuesList.Add("100");
        fansValuesList.Add("500");
        fansValuesList.Add("1000");
    }
}
