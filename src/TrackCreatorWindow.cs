/*
 * Runs a workshop window where the user builds named tracks out of selected workshop node items.
 * It keeps each track mirrored in the track selector window, the character window and the
 * TrackController store. Selected workshop nodes reach this window's node list through
 * UpdateSelectedNodes or ShowTrackNodes. Save turns that list's names, in list order, into a new
 * stored track or, when a track is current, rewrites the current one by its id. A shared integer
 * id ties each entry here to its selector copy and its stored data, and _currentTrack decides
 * whether Save adds or updates. Init must run first, because it finds the controls and loads the
 * item prefabs that every other method relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// Holds two parallel lists of list entries, tracks and the nodes being edited, each laid out in
/// its own NGUI grid and re-sorted whenever that grid repositions.
/// </summary>
public class TrackCreatorWindow : WindowBase
{
    private ButtonBase _closeWindowButton;
    private ButtonBase _helpButton;
    private ButtonBase _saveButton;
    /// <summary>
    /// Save button caption while no track is current, so saving adds a new track; UPDATE_STR is
    /// shown once a track is selected and saving rewrites it.
    /// </summary>
    private const string SAVE_STR = "SAVE";
    private const string UPDATE_STR = "UPDATE";
    private UIScrollView _scrollView;
    private UIGrid _scrollGridNodes;
    private UIGrid _scrollGridTracks;
    private UILabel _textLabel;
    private UIPanel _scrollPanelNodes;
    private UIPanel _scrollPanelTracks;
    private UIInput _inputField;
    private UIScrollBar _nodesScrollBar;
    private UIScrollBar _tracksScrollBar;
    /// <summary>
    /// Entries for this window's track grid only; command tracks never enter it. OnRepositionTracks
    /// re-sorts it, so index neighbours match the grid order.
    /// </summary>
    private List<ScrollTrackBase> _scrollTracksList = new List<ScrollTrackBase>();
    /// <summary>
    /// Prefab cloned for each track entry; loaded in Init and passed to the static CreateNewTrack.
    /// </summary>
    private GameObject _trackBaseGo;
    private GameObject _trackNodesBaseGo;
    /// <summary>
    /// Node entries of the track being composed or edited; their names, in this list's order,
    /// become the track's node list on save.
    /// </summary>
    private List<ScrollTrackBase> _scrollNodesList = new List<ScrollTrackBase>();
    /// <summary>
    /// Selected track, or null when Save should create a new track instead of updating.
    /// </summary>
    private ScrollTrackBase _currentTrack;

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        // The window body is instantiated from a Resources prefab under the NGUI root, and its
        // UIPanel is what the base class works with.
        var bodyGo = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Workshop/TrackCreatorWindow"));
        var panel = bodyGo.GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        _closeWindowButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "CloseWindowButton").GetComponent<UIButton>(),
            CloseWindowAction, "button");
        _helpButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "HelpButton").GetComponent<UIButton>(),
            HelpAction, "button");
        _saveButton = AddButton(GOManager.GetChildByName(DragContent.gameObject, "SaveButton").GetComponent<UIButton>(),
            SaveAction, "button");

        var nodesGo = GOManager.GetChildByName(DragContent.gameObject, "Nodes");
        _scrollPanelNodes = GOManager.GetChildByName(nodesGo, "Scroll View").GetComponent<UIPanel>();
        _scrollGridNodes = GOManager.GetChildByName(_scrollPanelNodes.gameObject, "Grid").GetComponent<UIGrid>();

        var tracksGo = GOManager.GetChildByName(DragContent.gameObject, "Tracks");
        _scrollPanelTracks = GOManager.GetChildByName(tracksGo, "Scroll View").GetComponent<UIPanel>();
        _scrollGridTracks = GOManager.GetChildByName(_scrollPanelTracks.gameObject, "Grid").GetComponent<UIGrid>();
        _inputField = GOManager.GetChildByName(DragContent.gameObject, "Input").GetComponent<UIInput>();
        _nodesScrollBar = GOManager.GetChildByName(DragContent.gameObject, "NodesScroller").GetComponent<UIScrollBar>();
        _tracksScrollBar = GOManager.GetChildByName(DragContent.gameObject, "TracksScroller").GetComponent<UIScrollBar>();
        // Both scroll bars start disabled; the reposition callbacks switch them according to how
        // many entries each list holds.
        _nodesScrollBar.enabled = false;
        _tracksScrollBar.enabled = false;
        // Every Reposition on these grids calls back here, which keeps the backing lists sorted
        // after adds, moves and removals.
        _scrollGridNodes.onReposition = OnRepositionNodes;
        _scrollGridTracks.onReposition = OnRepositionTracks;
        // A missing prefab is only logged, so later track or node creation would clone from a null
        // reference.
        if (!LoadTrackBaseGo("Workshop/TrackItems/TrackCreatorTrack"))
        {
            Debug.Log("__________Workshop/TrackItems/TrackCreatorTrack==null");
        }
        if (!LoadTrackNodesBaseGo("Workshop/TrackItems/TrackCreatorNode"))
        {
            Debug.Log("___________Workshop/TrackItems/TrackCreatorNode==null");
        }
        SetPosition(new Vector3(-470, -100));
        // Accepts letters, digits, underscore, space and hyphen; any other character is mapped to
        // '\0', which the NGUI input drops instead of inserting.
        _inputField.onValidate = (string text, int pos, char ch) => (char)(('A' <= ch && ch <= 'Z') || ('0' <= ch && ch <= '9') || ('a' <= ch && ch <= 'z') || ch == '_' || ch == ' ' || ch == '-' ? ch : '\0');
        return this;
    }

    /// <summary>
    /// Re-sorts the node list with ScrollTrackBase.SortVertical. AddNewNode and MoveTrackItem read
    /// neighbours and the last entry by index, so the list must stay in this order.
    /// </summary>
    public void OnRepositionNodes()
    {
        _scrollNodesList.Sort(ScrollTrackBase.SortVertical);
        // The scroll bar is switched from the entry count against a fixed number for this list;
        // the tracks list passes a different one.
        WindowsController.SwitchEnabledScrollBar(_nodesScrollBar, _scrollNodesList.Count, 9);
    }

    public void OnRepositionTracks()
    {
        _scrollTracksList.Sort(ScrollTrackBase.SortVertical);
        WindowsController.SwitchEnabledScrollBar(_tracksScrollBar, _scrollTracksList.Count, 5);
    }

    public List<ScrollTrackBase> GetScrollTrackList()
    {
        return _scrollTracksList;
    }
    private bool LoadTrackBaseGo(string path)
    {
        _trackBaseGo = Resources.Load(path) as GameObject;
        if (_trackBaseGo != null)
        {
            return true;
        }
        return false;
    }

    private bool LoadTrackNodesBaseGo(string path)
    {
        _trackNodesBaseGo = Resources.Load(path) as GameObject;
        if (_trackNodesBaseGo != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds both windows from TrackController data. A Normal track goes to both windows with
    /// the same id. A DialogCommand track goes only to the selector, as a command flagged as
    /// command dialog. Node and Dialog tracks go to neither.
    /// </summary>
    public void LoadTracks()
    {
        DestructAllTracks();
        List<WorkshopTrackData> tracksList = TrackController.GetTrackList();
        foreach (var track in tracksList)
        {
            string name = track.Name;
            List<string> nodesList = track.GetNodesNameList();
            // Any type other than Normal is shown as a command track, which keeps it out of this
            // window's list.
            ScrollTrackBase.StatusE statusE = ScrollTrackBase.StatusE.Normal;
            if (track.TypeTrack != WorkshopTrackData.TypeTrackE.Normal)
            {
                statusE = ScrollTrackBase.StatusE.IsCommand;
            }
            if (statusE != ScrollTrackBase.StatusE.IsCommand)
            {
                // Each loaded track is inserted above the current first entry, and its clip is
                // renamed to the stored id.
                var track1 = CreateNewTrack(name, _scrollTracksList, _scrollGridTracks, _trackBaseGo, ScrollTrackBase.ScrollTrackE.Track, nodesList, statusE, true);
                track1.Id = track.Id;
                track1.Clip.name = track.Id.ToString();
            }
            if (track.TypeTrack != WorkshopTrackData.TypeTrackE.Dialog && track.TypeTrack != WorkshopTrackData.TypeTrackE.Node)
            {
                var track2 = WindowsController.Instance.TrackSelectorWindow.CreateTrack(name, nodesList, statusE);
                track2.Id = track.Id;
                track2.Clip.name = track.Id.ToString();
                if (track.TypeTrack == WorkshopTrackData.TypeTrackE.DialogCommand)
                {
                    track2.SetIsCommandDialog(true);
                }
            }
        }
        // After the stored tracks are loaded, the selector adds its own command tracks.
        WindowsController.Instance.TrackSelectorWindow.CreateCommandTracks();
    }

    /// <summary>
    /// Destructs every entry in both lists before clearing them, then clears the selector window's
    /// tracks too, so a reload starts from empty lists everywhere.
    /// </summary>
    private void DestructAllTracks()
    {
        _scrollTracksList.ForEach(e => e.Destruct());
        _scrollNodesList.ForEach(e => e.Destruct());
        _scrollTracksList.Clear();
        _scrollNodesList.Clear();
        WindowsController.Instance.TrackSelectorWindow.DestructAllTracks();
    }

    public void SetCurrentTrack(ScrollTrackBase track)
    {
        _currentTrack = track;
    }

    public ScrollTrackBase GetCurrentTrack()
    {
        return _currentTrack;
    }
    /// <summary>
    /// Collects the target object names of every workshop node item whose data is marked selected,
    /// in workshop list order.
    /// </summary>
    private List<string> GetNameSelectedNode()
    {
        var itemsList = WorkshopController.GetItemsList().Where(e => e.GetData().ItemType == ScrollItemBase.ItemTypeE.NodeItem && e.GetData().IsSelected).ToList();
        var nameList = new List<string>();
        foreach (var item in itemsList)
        {
            if (item == null)
            {
                continue;
            }
            nameList.Add(item.GetData().TargetMonoRef.name);
        }
        return nameList;
    }

    private void DeselectWorkshopNode(string name)
    {
        // Only the first node item whose target has this name is deselected.
        var workshopNode = WorkshopController.GetItemsList().Find(e => e.GetData().ItemType == ScrollItemBase.ItemTypeE.NodeItem && e.GetData().TargetMonoRef.name == name);
        if (workshopNode != null)
        {
            workshopNode.SetSelected(false);
        }
    }



    /// <summary>
    /// Adds each name that is not already shown, then repositions the grid once, which re-sorts the
    /// list through OnRepositionNodes.
    /// </summary>
    private void CreateNodes(List<string> listNodeName)
    {
        if (listNodeName.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < listNodeName.Count; i++)
        {
            AddNewNode(listNodeName[i]);
        }
        _scrollGridNodes.Reposition();
    }

    /// <summary>
    /// Clones a track entry into the given grid and list. It returns null if an entry with the same
    /// name exists and checkExist is true; with checkExist false, duplicates are allowed. Callers
    /// treat null as a rejected name.
    /// </summary>
    public static ScrollTrackBase CreateNewTrack(string trackName, List<ScrollTrackBase> scrollTracksList,
        UIGrid scrollGridTracks, GameObject trackBaseGo, ScrollTrackBase.ScrollTrackE typeE, List<string> nodesList
        , ScrollTrackBase.StatusE statusE = ScrollTrackBase.StatusE.Normal, bool up = false, bool checkExist = true)
    {
        if (scrollTracksList.Exists(e => e.GetName() == trackName))
        {
            if (checkExist)
            {
                return null;
            }
        }
        float pos = 0;

        // The new clip is placed one unit past an end entry: with up, a first entry at y=-80 gives
        // y=-79; otherwise a last entry at y=-80 gives y=-81. With an empty list, the expression
        // multiplies 0 by the scale.
        if (up)
        {
            ScrollTrackBase firstTrack = null;
            if (scrollTracksList.Count > 0)
            {
                firstTrack = scrollTracksList[0];
            }
            pos = firstTrack != null ? firstTrack.Clip.transform.localPosition.y + 1 : 0 * GridTrackSettings.TrackScale;
        }
        else
        {
            ScrollTrackBase lastTrack = null;
            if (scrollTracksList.Count > 0)
            {
                lastTrack = scrollTracksList[scrollTracksList.Count - 1];
            }
            pos = lastTrack != null ? lastTrack.Clip.transform.localPosition.y - 1 : 0 * GridTrackSettings.TrackScale;
        }

        var trackGo = NGUITools.AddChild(scrollGridTracks.gameObject, trackBaseGo);
        trackGo.name = trackName;
        trackGo.transform.localPosition = new Vector3(trackGo.transform.localPosition.x, pos, trackGo.transform.localPosition.z);
        var track = new ScrollTrackBase(trackGo);
        track.SetName(trackName);
        track.SetLabel(trackName);
        track.SetStatus(statusE);
        track.SetType(typeE);
        if (nodesList != null)
        {
            track.SetNodeList(nodesList);
        }
        scrollTracksList.Add(track);
        // Repositioning here fires the grid's onReposition, so the list gets re-sorted right after
        // the new entry is added.
        scrollGridTracks.Reposition();
        return track;
    }

    /// <summary>
    /// Removes every trace of a node name. It takes the name out of the node list, out of the node
    /// data of tracks in both windows, and out of the stored tracks. Then it drops the node's id
    /// from the character window and NPC spawner, and finally removes the Node-type stored track of
    /// that name.
    /// </summary>
    private void DeleteAllNodeWithName(string name)
    {
        DeleteNodeItemWithName(name);
        foreach (var e in _scrollTracksList)
        {
            var nodesList = e.GetNodeDataList();
            nodesList.RemoveAll(e1 => e1.Name == name);
        }
        foreach (var e in WindowsController.Instance.TrackSelectorWindow.GetScrollTrackList())
        {
            var nodesList = e.GetNodeDataList();
            nodesList.RemoveAll(e1 => e1.Name == name);
        }
        foreach (var e in TrackController.GetTrackList())
        {
            var nodesList = e.NodesList;
            nodesList.RemoveAll(e1 => e1.Name == name);
        }
        // The id lookup runs while the Node-type track data with this name is still in the stored
        // list; that track is only removed at the end.
        int nodeId = TrackController.GetNodeId(name);
        WindowsController.Instance.TrackCharacterWindow.RemoveTracksItemWithID(nodeId);
        TrackController.RemoveTrackWithIdFromNpcSpawner(nodeId);
        TrackController.GetTrackList().RemoveAll(e1 => e1.Name == name && e1.TypeTrack == WorkshopTrackData.TypeTrackE.Node);
    }

    public void DeleteWorkshopNode(List<WorkshopEditItem> nodeList)
    {
        foreach (var workshopEditItem in nodeList)
        {
            DeleteAllNodeWithName(workshopEditItem.GetData().TargetMonoRef.name);
        }
    }

    /// <summary>
    /// Removes a track everywhere by its id. If it is the current track, the window first drops the
    /// selection, empties the node list and resets the input and button.
    /// </summary>
    public void DeleteTrack(ScrollTrackBase track)
    {
        if (GetCurrentTrack() != null && track.GetName() == GetCurrentTrack().GetName())
        {
            SetCurrentTrack(null);
            RemoveAllNodes();
            DefaultButtonInputLabel();
        }

        int id = track.Id;
        TrackController.RemoveTrackWithIdFromNpcSpawner(id);
        WindowsController.Instance.TrackCharacterWindow.RemoveTracksItemWithID(id);
        var trackList = WindowsController.Instance.TrackSelectorWindow.GetScrollTrackList();
        // The copies here and in the selector are matched by id, not by reference, since each
        // window holds its own entry object.
        var team1 = _scrollTracksList.Find(e => e.Id == track.Id);
        var team2 = trackList.Find(e => e.Id == track.Id);
        if (team1 != null)
        {
            team1.Destruct();
        }
        if (team2 != null)
        {
            team2.Destruct();
        }
        // Removing a null, when no copy was found, just leaves the list unchanged.
        _scrollTracksList.Remove(team1);
        trackList.Remove(team2);
        TrackController.RemoveTrackWithId(id);
    }

    /// <summary>
    /// Returns false only when this window already has a track with this name; SaveAction then
    /// shows the duplicate-name warning.
    /// </summary>
    private bool AddNewTrack(string name)
    {
        // The node order stored with the track is the node list's current order.
        var team1 = ConvertToNodeStringList(_scrollNodesList);
        ScrollTrackBase track1 = CreateNewTrack(name, _scrollTracksList, _scrollGridTracks, _trackBaseGo, ScrollTrackBase.ScrollTrackE.Track, team1, ScrollTrackBase.StatusE.Normal, true);
        ScrollTrackBase track2 = WindowsController.Instance.TrackSelectorWindow.CreateTrack(name, team1);
        // Storage and ids are assigned whenever this window accepted the name; the selector
        // window's copy gets the id only when that window accepted the name too.
        if (track1 != null)
        {
            int id = TrackController.AddNewTrack(TrackController.ConvertToWorkshopTrackData(track1));
            track1.Id = id;
            track1.Clip.name = id.ToString();
            if (track2 != null)
            {
                track2.Id = id;
                track2.Clip.name = id.ToString();
            }
        }
        return track1 != null;
    }

    /// <summary>
    /// Writes the input name and current node list onto the current track and its stored data, both
    /// by the track's id. Callers call it only while a track is current.
    /// </summary>
    private void UpdateTrack(string name)
    {
        var team1 = ConvertToNodeStringList(_scrollNodesList);
        var track = GetCurrentTrack();
        int id = track.Id;
        track.SetName(name);
        track.SetLabel(name);
        track.Clip.name = name;
        track.SetNodeList(team1);
        TrackController.UpdateTrack(TrackController.ConvertToWorkshopTrackData(track), id);
        WindowsController.Instance.TrackCharacterWindow.UpdateAllTrackName(id, name);

        // When the selector has no entry with this id, or its match is the same clip, the lookup
        // falls back to this window's list. That finds the current track again, so the second
        // rename repeats on it.
        var track2 = WindowsController.Instance.TrackSelectorWindow.GetScrollTrackList().Find(e => e.Id == id);
        if (track2 == null || track.Clip.GetInstanceID() == track2.Clip.GetInstanceID())
        {
            track2 = GetScrollTrackList().Find(e => e.Id == id);
        }
        track2.SetName(name);
        track2.SetLabel(name);
        track2.Clip.name = name;
        track2.SetNodeList(team1);
    }

    /// <summary>
    /// Keeps list order, so the result follows the order the entries are sorted in.
    /// </summary>
    public static List<string> ConvertToNodeStringList(List<ScrollTrackBase> listNodes)
    {
        var nodeNameList = new List<string>();
        foreach (var node in listNodes)
        {
            nodeNameList.Add(node.GetName());
        }
        return nodeNameList;
    }

    /// <summary>
    /// Duplicate names are skipped, and the grid is not repositioned here; CreateNodes does that
    /// after its batch.
    /// </summary>
    private void AddNewNode(string nodeName)
    {
        if (_scrollNodesList.Exists(e => e.GetName() == nodeName))
        {
            return;
        }
        ScrollTrackBase lastNode = null;
        if (_scrollNodesList.Count > 0)
        {
            lastNode = _scrollNodesList[_scrollNodesList.Count - 1];
        }
        // A new node sits one unit below the last one, for example y=-3 after a last node at y=-2.
        float pos = lastNode != null ? lastNode.Clip.transform.localPosition.y - 1 : 0 * GridTrackSettings.TrackScale;
        var lastNodeGo = NGUITools.AddChild(_scrollGridNodes.gameObject, _trackNodesBaseGo);
        lastNodeGo.name = nodeName;
        lastNodeGo.transform.localPosition = new Vector3(lastNodeGo.transform.localPosition.x, pos, lastNodeGo.transform.localPosition.z);
        var node = new ScrollTrackBase(lastNodeGo);
        node.SetName(nodeName);
        node.SetLabel(nodeName);
        node.scrollTrackType = ScrollTrackBase.ScrollTrackE.Nodes;
        _scrollNodesList.Add(node);
    }

    /// <summary>
    /// Destroys only the node's clip GameObject and drops it from the list; callers reposition the
    /// grid.
    /// </summary>
    private void DeleteNode(ScrollTrackBase node)
    {
        var delGo = node;
        _scrollNodesList.Remove(node);
        NGUITools.Destroy(delGo.Clip);
    }

    private void DeleteNodeItemWithName(string name)
    {
        // Matches are copied with ToList first, so removing from _scrollNodesList does not change
        // the sequence being iterated.
        var list = _scrollNodesList.Where(e => e.GetName() == name).ToList();

        foreach (var item in list)
        {
            _scrollNodesList.Remove(item);
            NGUITools.Destroy(item.Clip);
        }
    }

    /// <summary>
    /// Keeps only nodes whose names appear in listNodeName. For example, with shown [A,B,C] and
    /// names [A,C], B is deleted. Victims are collected first, so deleting does not shift the
    /// indices the loop walks.
    /// </summary>
    public void RemoveNodesWithName(List<string> listNodeName)
    {
        List<ScrollTrackBase> delNodeList = new List<ScrollTrackBase>();
        for (int i = 0; i < _scrollNodesList.Count; i++)
        {
            if (!listNodeName.Exists(e => e == _scrollNodesList[i].GetName()))
            {
                delNodeList.Add(_scrollNodesList[i]);
            }
        }
        for (int i = 0; i < delNodeList.Count; i++)
        {
            DeleteNode(delNodeList[i]);
        }
        _scrollGridNodes.Reposition();
    }

    /// <summary>
    /// Also clears the selection of workshop items through WorkshopController.DeselectAll, so the
    /// workshop matches the emptied list.
    /// </summary>
    private void RemoveAllNodes()
    {
        WorkshopController.DeselectAll(false);
        _scrollNodesList.ForEach(e => NGUITools.Destroy(e.Clip));
        _scrollNodesList.Clear();
    }

    /// <summary>
    /// Marks every workshop node item whose target name is in nameList as selected; names with no
    /// matching item are ignored.
    /// </summary>
    private void SelectNodes(List<string> nameList)
    {
        var listItems = WorkshopController.GetItemsList().Where(e => e.GetData().ItemType == ScrollItemBase.ItemTypeE.NodeItem).ToList();
        foreach (var node in listItems)
        {
            foreach (string s in nameList)
            {
                if (node.GetData().TargetMonoRef.name == s)
                {
                    node.SetSelected(true);
                }
            }
        }
    }

    /// <summary>
    /// Only clears each entry's selection; unlike the instance overload, it leaves _currentTrack
    /// and the input untouched.
    /// </summary>
    public static void DeselectAllTracks(List<ScrollTrackBase> listTrack)
    {
        foreach (var track in listTrack)
        {
            track.Deselect();
        }
    }

    /// <summary>
    /// Clears selection in both windows and returns the input and Save button to their defaults.
    /// </summary>
    public void DeselectAllTracks()
    {
        foreach (var track in _scrollTracksList)
        {
            track.Deselect();
        }
        WindowsController.Instance.TrackSelectorWindow.DeselectAllTracks();
        SetCurrentTrack(null);
        DefaultButtonInputLabel();
    }

    /// <summary>
    /// Acts as a toggle. Choosing a different track deselects all tracks in both windows and makes
    /// it current. Choosing the current track again deselects it and leaves none current.
    /// </summary>
    public void SelectDeselectTrack(ScrollTrackBase track)
    {
        if (GetCurrentTrack() != track)
        {
            DeselectAllTracks(_scrollTracksList);
            WindowsController.Instance.TrackSelectorWindow.DeselectAllTracks();
            track.Select();
            SetCurrentTrack(track);
        }
        else
        {
            track.Deselect();
            SetCurrentTrack(null);
        }

        // A current track puts its name in the input and turns the button into UPDATE; no current
        // track restores the SAVE defaults.
        if (GetCurrentTrack() != null)
        {
            _inputField.value = track.GetName();
            _saveButton.SetLabel(UPDATE_STR);
        }
        else
        {
            DefaultButtonInputLabel();
        }
    }

    private void DefaultButtonInputLabel()
    {
        _inputField.value = _inputField.defaultText;
        _saveButton.SetLabel(SAVE_STR);
    }

    /// <summary>
    /// Replaces the node list with the track's nodes and selects the same nodes in the workshop, so
    /// both views show the track's contents.
    /// </summary>
    public void ShowTrackNodes(ScrollTrackBase track)
    {
        RemoveAllNodes();
        var nodeList = track.GetNodeList();
        CreateNodes(nodeList);
        WorkshopController.DeselectAll(false);
        SelectNodes(nodeList);
    }

    public void SelectTrackAction(ScrollTrackBase track)
    {
        // Nodes are reloaded only when the track is not already selected, so clicking a selected
        // track to deselect it leaves the node list as it is.
        if (track.GetStatus() != ScrollTrackBase.StatusE.Selected)
        {
            ShowTrackNodes(track);
        }
        SelectDeselectTrack(track);
    }

    /// <summary>
    /// Only the counts are compared. With shown [A,B] and selected [A,B,C], C is appended. With
    /// selected [A], B is removed. Equal counts change nothing, even when the names differ.
    /// </summary>
    public void UpdateSelectedNodes()
    {
        List<string> nodeList = GetNameSelectedNode();
        if (nodeList.Count > _scrollNodesList.Count)
        {
            CreateNodes(nodeList);
        }
        else if (nodeList.Count < _scrollNodesList.Count)
        {
            RemoveNodesWithName(nodeList);
        }
    }

    /// <summary>
    /// Moves a list entry one step. A non-command track moves both its copies, found by id, in each
    /// window's list. A command track moves only in the selector. A CharacterTrack moves within
    /// this window's node list.
    /// </summary>
    public void MoveTrackItemAction(ScrollTrackBase.ScrollTrackE scrollTrackType, ScrollTrackBase moveble, bool up)
    {
        switch (scrollTrackType)
        {
            case ScrollTrackBase.ScrollTrackE.Nodes:
                MoveTrackItem(moveble.Clip, _scrollNodesList, up);
                break;
            case ScrollTrackBase.ScrollTrackE.Track:
                if (moveble.GetStatus() != ScrollTrackBase.StatusE.IsCommand)
                {
                    var scrollTrackList = WindowsController.Instance.TrackSelectorWindow.GetScrollTrackList();
                    var track1 = _scrollTracksList.Find(e => e.Id == moveble.Id);
                    var track2 = scrollTrackList.Find(e => e.Id == moveble.Id);
                    if (track1 != null)
                    {
                        MoveTrackItem(track1.Clip, _scrollTracksList, up);
                    }
                    if (track2 != null)
                    {
                        MoveTrackItem(track2.Clip, WindowsController.Instance.TrackSelectorWindow.GetScrollTrackList(), up);
                    }
                }
                else
                {
                    MoveTrackItem(moveble.Clip, WindowsController.Instance.TrackSelectorWindow.GetScrollTrackList(), up);
                }
                break;
            case ScrollTrackBase.ScrollTrackE.CharacterTrack:
                MoveTrackItem(moveble.Clip, _scrollNodesList, up);
                break;
        }
    }

    /// <summary>
    /// A removed node is also deselected in the workshop. If a track is current, its stored node
    /// list is rewritten at once, under the name now in the input.
    /// </summary>
    public void RemoveTrackItemAction(ScrollTrackBase.ScrollTrackE scrollTrackType, ScrollTrackBase delItem)
    {
        switch (scrollTrackType)
        {
            case ScrollTrackBase.ScrollTrackE.Nodes:
                DeleteNode(delItem);
                DeselectWorkshopNode(delItem.GetName());
                if (GetCurrentTrack() != null)
                {
                    UpdateTrack(_inputField.value);
                }
                _scrollGridNodes.Reposition();
                break;
            case ScrollTrackBase.ScrollTrackE.Track:
                DeleteTrack(delItem);
                _scrollGridTracks.Reposition();
                WindowsController.Instance.TrackSelectorWindow.GridReposition();
                break;
        }
    }

    /// <summary>
    /// Swaps an entry with its index neighbour. The clip is placed one unit beyond the neighbour's
    /// y, above it when moving up and below it when moving down, and the grid repositions. For
    /// example, moving the entry after one at y=0 up gives it y=1.
    /// </summary>
    public static void MoveTrackItem(GameObject movableGo, List<ScrollTrackBase> list, bool up)
    {
        var gridTrack = movableGo.GetComponentInParent<UIGrid>();
        if (movableGo == null || gridTrack == null || list == null) return;

        const float down = 1;
        GameObject upDownGo = null;
        var upDown = down;
        // The entry is matched by GameObject instance id; if it is missing, or it is the first
        // entry moving up or the last moving down, no position changes, but the grid still
        // repositions.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Clip.GetInstanceID() == movableGo.GetInstanceID())
            {
                if (up)
                {
                    if (i > 0)
                    {
                        upDownGo = list[i - 1].Clip;
                    }
                }
                else
                {
                    if (i < list.Count - 1)
                    {
                        upDownGo = list[i + 1].Clip;
                    }
                    // Moving down flips the offset from +1 to -1, so the clip lands just below the
                    // next entry.
                    upDown = -upDown;
                }
                break;
            }
        }

        if (upDownGo != null)
        {
            movableGo.transform.localPosition = new Vector3(upDownGo.transform.localPosition.x, upDownGo.transform.localPosition.y + upDown, upDownGo.transform.localPosition.z);
        }
        gridTrack.Reposition();
    }


    /// <summary>
    /// Hides the window and clears any selected track, so it reopens in add mode.
    /// </summary>
    private void CloseWindowAction()
    {
        HideOutWindow(null);
        DeselectAllTracks();
    }

    private void SaveAction()
    {
        // An empty input is ignored; any other text, including the default text, is saved as the
        // name.
        if (_inputField.value == string.Empty)
        {
            return;
        }

        if (GetCurrentTrack() == null)
        {
            if (!AddNewTrack(_inputField.value))
            {
                WindowsController.Instance.WarningWindow.AddNewMessage(WarningItem.MessageTidE.TrackWithSameName);
                WindowsController.ShowWarnignWindows();
            }
            else
            {
                // After a successful add, the node list and workshop selection are cleared for the
                // next track.
                RemoveAllNodes();
                _inputField.value = _inputField.defaultText;
            }
        }
        else
        {
            UpdateTrack(_inputField.value);
        }
    }

    private void HelpAction()
    {
    }

    /// <summary>
    /// Destructs the buttons and every list entry, and clears the lists and current track before
    /// the base window is destructed.
    /// </summary>
    public override void Destruct()
    {
        _scrollGridNodes = null;
        _scrollGridTracks = null;
        _scrollPanelNodes = null;
        _scrollPanelTracks = null;
        _trackBaseGo = null;
        _trackNodesBaseGo = null;
        _tracksScrollBar = null;
        _textLabel = null;
        _closeWindowButton.Destruct();
        _helpButton.Destruct();
        _saveButton.Destruct();
        _scrollTracksList.ForEach(e => e.Destruct());
        _scrollNodesList.ForEach(e => e.Destruct());
        _scrollTracksList.Clear();
        _scrollNodesList.Clear();
        _currentTrack = null;
        base.Destruct();
    }
}
