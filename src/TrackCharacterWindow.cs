using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// The level editor's track list of one character: tracks added from the selector, in order,
/// which can be moved up and down or removed.
/// </summary>
public class TrackCharacterWindow : WindowBase
{
    private UIGrid _grid;
    private GameObject _trackBaseGo;
    private List<ScrollTrackBase> _tracks = new List<ScrollTrackBase>();

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/TrackCharacterWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);
        _grid = GOManager.GetChildByName(DragContent.gameObject, "Grid").GetComponent<UIGrid>();
        _trackBaseGo = (GameObject)Resources.Load("Workshop/TrackItem");
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "CloseButton").GetComponent<UIButton>(), () => HideOutWindow());
        SetPosition(new Vector3(-400f, 120f, -100.0f));
        CanShowInPlayMode = false;
        return this;
    }

    /// <summary>
    /// Adds a copy of the selector's track to the end of this character's list.
    /// </summary>
    public void AddTrackAction(ScrollTrackBase track)
    {
        ScrollTrackBase item = TrackCreatorWindow.CreateNewTrack(track.GetName(), _tracks, _grid, _trackBaseGo, ScrollTrackBase.ScrollTrackE.CharacterTrack, new List<string>(), track.GetStatus(), false, false);
        item.Id = track.Id;
        _grid.Reposition();
    }

    public void RemoveTrackItemAction(ScrollTrackBase track)
    {
        _tracks.Remove(track);
        track.Destruct();
        _grid.Reposition();
    }

    public void MoveTrackItemAction(ScrollTrackBase track, bool up)
    {
        TrackCreatorWindow.MoveTrackItem(track.Clip, _tracks, up);
        _grid.Reposition();
    }

    public void RemoveTracksItemWithID(int id)
    {
        _tracks.FindAll(e => e.Id == id).ForEach(RemoveTrackItemAction);
    }

    public void UpdateAllTrackName(int id, string name)
    {
        _tracks.FindAll(e => e.Id == id).ForEach(e => e.SetName(name));
    }

    /// <summary>
    /// A character deleted while its track list is open takes the list with it: emptied and closed.
    /// </summary>
    public void BeforeToDestroyNpcSpawner(WorkshopEditItem item)
    {
        if (GetViewPhase() == ShowPhaseE.Hided) return;
        new List<ScrollTrackBase>(_tracks).ForEach(RemoveTrackItemAction);
        HideOutWindow();
    }

    public override void Destruct()
    {
        _tracks.ForEach(e => e.Destruct());
        _tracks.Clear();
        base.Destruct();
    }
}
