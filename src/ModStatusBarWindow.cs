/*
 * Keeps one badge per mod in a grid, made the first time that mod's count is above zero and reused
 * after that. UpdateModStatusCount walks the counts from NpcController, shows or hides each badge
 * by whether its count is positive, sets its label to the count and lays the grid out again.
 * Badges are only ever hidden, never removed, until Destruct empties the map.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// A row of mod badges: one for each mod that some visitor has now, labelled with how many have
/// it (NpcController counts them).
/// </summary>
public class ModStatusBarWindow : WindowBase
{
    private UIGrid _grid;
    private GameObject _iconPrefab;
    private Dictionary<NpcStatusDataController.StatusModE, ModsController.ModIcon> _icons = new Dictionary<NpcStatusDataController.StatusModE, ModsController.ModIcon>();

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/ModStatusBarWindow/ModStatusBarWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        _grid = GOManager.GetChildByName(DragContent.gameObject, "Grid").GetComponent<UIGrid>();
        _iconPrefab = Resources.Load<GameObject>("Windows/ModStatusBarWindow/ModIcon");
        SetPosition(new Vector3(0, -540, 0));
        UpdateModStatusCount();
        ShowInWindow();
        return this;
    }

    public void UpdateModStatusCount()
    {
        // Skips the update until the window reports it is initialised, since the grid and prefab
        // are set in Init.
        if (!IsInit) return;
        foreach (var e in NpcController.GetNpcStatusModDic())
        {
            ModsController.ModIcon icon;
            if (!_icons.TryGetValue(e.Key, out icon))
            {
                // A mod at zero gets no badge until its count first rises above zero.
                if (e.Value <= 0) continue;
                icon = new ModsController.ModIcon(NGUITools.AddChild(_grid.gameObject, _iconPrefab), false);
                icon.SetType(e.Key);
                icon.ShowHint(true);
                _icons.Add(e.Key, icon);
            }
            icon.SetActive(e.Value > 0);
            icon.SetLabel(e.Value.ToString());
        }
        _grid.Reposition();
    }

    public override void Destruct()
    {
        _icons.Clear();
        base.Destruct();
    }
}
