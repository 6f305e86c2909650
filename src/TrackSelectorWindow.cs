using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// The level editor's list of every track, from which tracks are added to a character; mirrors
/// the track creator's list (same ids), plus the command tracks at its end.
/// </summary>
public class TrackSelectorWindow : WindowBase
{
    private UIGrid _grid;
    private GameObject _trackBaseGo;
    private List<ScrollTrackBase> _tracks = new List<ScrollTrackBase>();

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/TrackSelectorWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);
        _grid = GOManager.GetChildByName(DragContent.gameObject, "Grid").GetComponent<UIGrid>();
        _trackBaseGo = (GameObject)Resources.Load("Workshop/TrackItem");
        SetPosition(new Vector3(400f, 120f, -100.0f));
        CanShowInPlayMode = false;
        return this;
    }

    public ScrollTrackBase CreateTrack(string name, List<string> nodesList, ScrollTrackBase.StatusE statusE = ScrollTrackBase.StatusE.Normal)
    {
        return TrackCreatorWindow.CreateNewTrack(name, _tracks, _grid, _trackBaseGo, ScrollTrackBase.ScrollTrackE.Track, nodesList, statusE, false, false);
    }

    /// <summary>
    /// The dialog command track, which opens the dialog picker when added to a character.
    /// </summary>
    public void CreateCommandTracks()
    {
        ScrollTrackBase track = CreateTrack(Lang.Transl("Dialog"), new List<string>(), ScrollTrackBase.StatusE.IsCommand);
        track.SetIsCommandDialog(true);
        GridReposition();
    }

    public List<ScrollTrackBase> GetScrollTrackList()
    {
        return _tracks;
    }

    public void DestructAllTracks()
    {
        _tracks.ForEach(e => e.Destruct());
        _tracks.Clear();
    }

    public void DeselectAllTracks()
    {
        _tracks.ForEach(e => e.Deselect());
    }

    public void GridReposition()
    {
        _grid.Reposition();
    }

    public override void Destruct()
    {
        DestructAllTracks();
        base.Destruct();
    }
}
