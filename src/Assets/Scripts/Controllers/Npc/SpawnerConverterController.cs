/*
 * Moves spawner settings between scene components and plain data objects, with one converter and
 * one apply method for each kind: NPC, object and target. Path arrays and track lists are copied,
 * so editing the data afterwards doesn't change the live spawner. Behaviour trees and enum values
 * are stored by name and looked up again on apply.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    /// <summary>
    /// Copies the settings of the scene spawners to the plain data a level saves, and back.
    /// </summary>
    public static class SpawnerConverterController
    {
        public static NpcSpawnerData ConvertSpawnerNpc(SpawnerNpc src)
        {
            var data = new NpcSpawnerData();
            data.Pathes = (string[])src.Pathes.Clone();
            // A missing tree is saved as an empty string, which ApplyNpcSpawnerData turns back
            // into null.
            data.StartBehaviour = src.StartBehaviour != null ? src.StartBehaviour.name : string.Empty;
            data.DefaultBehaviour = src.DefaultBehaviour != null ? src.DefaultBehaviour.name : string.Empty;
            data.IsSpecial = src.IsSpecial;
            data.RewritePersonsData = src.RewritePersonsData;
            data.RewriteWithData = src.RewriteWithData;
            // Stored as the enum's name; on apply, an empty name leaves the spawner's current
            // value.
            data.OnCompleteTracks = src.OnCompleteTracks.ToString();
            data.TrackIdList = new List<int>(src.TrackIdList);
            data.Position = src.transform.position;
            return data;
        }

        public static void ApplyNpcSpawnerData(NpcSpawnerData data, SpawnerNpc spawner)
        {
            spawner.Pathes = (string[])data.Pathes.Clone();
            // The trees are named as ConvertSpawnerNpc saves them; SpawnerNpc loads its own the same way.
            spawner.StartBehaviour = string.IsNullOrEmpty(data.StartBehaviour) ? null : (BehaviorDesigner.Runtime.ExternalBehavior)Resources.Load("BehaviorScripts/" + data.StartBehaviour);
            spawner.DefaultBehaviour = string.IsNullOrEmpty(data.DefaultBehaviour) ? null : (BehaviorDesigner.Runtime.ExternalBehavior)Resources.Load("BehaviorScripts/" + data.DefaultBehaviour);
            spawner.IsSpecial = data.IsSpecial;
            spawner.RewritePersonsData = data.RewritePersonsData;
            spawner.RewriteWithData = data.RewriteWithData;
            // A name that isn't in OnCompleteTracksE makes Enum.Parse throw.
            if (!string.IsNullOrEmpty(data.OnCompleteTracks))
                spawner.OnCompleteTracks = (WorkshopEditItemData.OnCompleteTracksE)Enum.Parse(typeof(WorkshopEditItemData.OnCompleteTracksE), data.OnCompleteTracks);
            spawner.TrackIdList = new List<int>(data.TrackIdList);
            spawner.transform.position = data.Position;
        }

        public static UObjectSpawnerData ConvertSpawnerObject(SpawnerObject src)
        {
            return new UObjectSpawnerData
            {
                Pathes = (string[])src.Pathes.Clone(),
                AiType = src.AiType,
                playerItemId = src.playerItemId,
                Depth = src.Depth,
                IsFlipped = src.IsFlipped,
                TableDirection = src.TableDirection.ToString(),
                ConstuctData = src.ConstructorData
            };
        }

        public static void ApplyUobjectSpawnerData(UObjectSpawnerData data, SpawnerObject spawner)
        {
            // A level's spawner brings back one object where it stood.
            spawner.Pathes = (string[])data.Pathes.Clone();
            spawner.AiType = data.AiType;
            spawner.playerItemId = data.playerItemId;
            spawner.transform.position = data.Position;
            // SpawnArea is set to zero rather than taken from the data.
            spawner.SpawnArea = Vector2.zero;
            spawner.Depth = data.Depth;
            spawner.IsFlipped = data.IsFlipped;
            // As with the NPC spawner, an empty direction keeps the spawner's value, and an
            // unknown name makes Enum.Parse throw.
            if (!string.IsNullOrEmpty(data.TableDirection))
                spawner.TableDirection = (UObjTable.TableDirectionE)Enum.Parse(typeof(UObjTable.TableDirectionE), data.TableDirection);
            spawner.ConstructorData = data.ConstuctData;
        }

        public static TargetSpawnerData ConvertTargetToData(SpawnerTarget src)
        {
            return new TargetSpawnerData
            {
                Name = src.Name,
                NameType = src.NameType,
                Path = src.Path,
                Position = src.transform.position,
                FrameCreated = Time.frameCount
            };
        }

        /// <summary>
        /// Only the name and position are applied; NameType, Path and FrameCreated are not used
        /// here.
        /// </summary>
        public static void ApplyTargetSpawnerData(TargetSpawnerData data, TargetMono target)
        {
            target.name = data.Name;
            target.transform.position = data.Position;
        }
    }
}
