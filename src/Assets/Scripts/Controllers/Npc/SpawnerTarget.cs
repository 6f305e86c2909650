/*
 * Describes a target node placed in the scene and creates it on request. ActivateSpawnCycle
 * converts this component's fields into target data through SpawnerConverterController and hands
 * the data to TargetController. It returns a list holding exactly that one result.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerTarget : MonoBehaviour
    {
        #region Name

        public string Name = "Node";

        #endregion Name
        #region NameType
        public string NameType = "N/A";
        #endregion
        #region Path

        public string Path = "SimpleTarget";

        #endregion Path
        public bool IsBusy;
        public bool CanBecomeBusy = true;
        public bool RespawnOnAwake = true;
        public bool Locked;
        public Boolean Occupied;
        public bool IsVisible = true;
        public Transform TeleportDestination;
        public string CustomBehaviour = string.Empty;
        public ExternalBehaviorTree BehTree;

        /// <summary>
        /// processName is passed unchanged to TargetController.CreateTarget.
        /// </summary>
        public List<TargetMono> ActivateSpawnCycle(bool processName)
        {
            List<TargetMono> list = new List<TargetMono>();
            list.Add(CreateTargetObject(processName));

            return list;
        }
        private TargetMono CreateTargetObject(bool processName)
        {
            var target = TargetController.CreateTarget(SpawnerConverterController.ConvertTargetToData(this),processName);

            return target;
        }

        public void Destruct()
        {
        }
    }
}
