/*
 * Steps each NPC in the shared list through its sequence of workshop tracks, one step per run.
 * CurrTrack indexes the NPC's TrackIdList, and CurrNodeInTrack indexes the nodes inside a
 * Tracks-type track; both are advanced here and reset when the sequence ends. Each run writes the
 * owner's IsDialog and WaitGlobalTime variables for the current track, then targets a node, plays
 * a dialog, flips the NPC, or only advances. OnUpdate returns Success only when the last NPC's
 * step targeted a node or played a dialog.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("NpcAi")]
public class SelectNextInTrackTarget : Conditional
{
    public string NpcCacheVar = "NpcBaseScript";
    private string _name = string.Empty;

    private bool _returnCondition = false;
    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;


    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var execNpcAi in aiCompList)
        {
            ProcessNpc(execNpcAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        // Reset for each NPC, so the status follows the last NPC in the list.
        _returnCondition = false;
        // A CurrTrack past the end of the list means the sequence is done. The OnCompleteTracks
        // setting decides what follows, and the task reports Running.
        if (npcAi.Npc.TrackIdList.Count < npcAi.Npc.CurrTrack + 1)
        {
            OncompleteTracks(npcAi);
            return;
        }

        var track = TrackController.GetTrack(npcAi.Npc.TrackIdList[npcAi.Npc.CurrTrack]);
        // Pause1, Pause5 and Pause10 tracks write 1, 5 or 10 into WaitGlobalTime; every other type
        // writes 0.
        var time = new SharedFloat();
        time.SetValue(0f);


        var isDialog = new SharedBool();
        isDialog.SetValue(track.TypeTrack == WorkshopTrackData.TypeTrackE.Dialog);
        Owner.SetVariable("IsDialog", isDialog);


        if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Pause1)
        {
            time.SetValue(1f);
        }
        else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Pause5)
        {
            time.SetValue(5f);
        }
        else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Pause10)
        {
            time.SetValue(10f);
        }

        Owner.SetVariable("WaitGlobalTime", time);
        
        // A Tracks-type track whose nodes have all been visited rolls over to the next track.
        // Example: with 2 track ids, CurrTrack 1 and a 3-node track at CurrNodeInTrack 3,
        // CurrTrack becomes 2 and the sequence completes. With 3 ids, the third track is loaded
        // and IsDialog and WaitGlobalTime are rewritten for it.
        if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Tracks && track.NodesList.Count <= npcAi.Npc.CurrNodeInTrack)
        {
            npcAi.Npc.CurrTrack++;
            npcAi.Npc.CurrNodeInTrack = 0;

            if (npcAi.Npc.TrackIdList.Count <= npcAi.Npc.CurrTrack)
            {
                OncompleteTracks(npcAi);
                return;
            }

            track = TrackController.GetTrack(npcAi.Npc.TrackIdList[npcAi.Npc.CurrTrack]);
            isDialog.SetValue(track.TypeTrack == WorkshopTrackData.TypeTrackE.Dialog);
            Owner.SetVariable("IsDialog", isDialog);
            time.SetValue(track.TypeTrack == WorkshopTrackData.TypeTrackE.Pause1 ? 1f
                : track.TypeTrack == WorkshopTrackData.TypeTrackE.Pause5 ? 5f
                : track.TypeTrack == WorkshopTrackData.TypeTrackE.Pause10 ? 10f : 0f);
            Owner.SetVariable("WaitGlobalTime", time);
        }

        // A Tracks-type track targets its next node by label and advances only the node index;
        // CurrTrack moves on at the rollover above.
        if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Tracks)
        {
            if (track.NodesList.Count > npcAi.Npc.CurrNodeInTrack)
            {
                var nodeName = track.NodesList[npcAi.Npc.CurrNodeInTrack].Name;
                var node = TargetController.GetTargetByLabel(nodeName);
                TargetController.SetTargetNpc(node, npcAi.Npc);
                npcAi.Npc.CurrNodeInTrack++;
                _returnCondition = true;
            }
        }
        else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Node)
        {
            // A Node track targets the node labeled with the track's own name, then moves on to
            // the next track.
            var node = TargetController.GetTargetByLabel(track.Name);
            TargetController.SetTargetNpc(node, npcAi.Npc);
            npcAi.Npc.CurrTrack++;
            _returnCondition = true;
        }
        else
        {
            // Dialog, flip and pause tracks all advance CurrTrack, but only Dialog reports
            // success, so flips and pauses leave the task Running.
            if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Dialog)
            {
                NpcController.PlayCharDialog(npcAi.Npc, track.Dialog, track.TypeSound == WorkshopTrackData.TypeSoundE.Stilly, 0);
                _returnCondition = true;
            }
            else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.FlipLeft)
            {
                // FlipLeft sets a z rotation of 180 degrees, and FlipRight resets it to 0.
                npcAi.transform.eulerAngles = new Vector3(0, 0, 180);
            }
            else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.FlipRight)
            {
                npcAi.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            npcAi.Npc.CurrTrack++;
        }
    }

    private void OncompleteTracks(NpcBaseAi npc)
    {
        // Nothing leaves both indices past the end, so every later run completes again at once.
        if (npc.Npc.OnCompleteTracks == WorkshopEditItemData.OnCompleteTracksE.Nothing)
        {
        }
        else if (npc.Npc.OnCompleteTracks == WorkshopEditItemData.OnCompleteTracksE.Repeat)
        {
            npc.Npc.CurrTrack = 0;
            npc.Npc.CurrNodeInTrack = 0;
        }
        else if (npc.Npc.OnCompleteTracks == WorkshopEditItemData.OnCompleteTracksE.Default)
        {
            npc.Npc.CurrTrack = 0;
            npc.Npc.CurrNodeInTrack = 0;
            // Default also replaces the NPC's behavior by loading the default tree and launching
            // it.
            npc.SetDefaultBeh(BehaviourController.LoadTree(BehaviourController.TreeBehE.DefaultForAllBeh, true));
            npc.LaunchDefaultBeh();
        }
    }

    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    public override TaskStatus OnUpdate()
    {
        return _returnCondition == false ? TaskStatus.Running : TaskStatus.Success;
    }
}
