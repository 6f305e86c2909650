/*
 * Marks a node that one character at a time walks to, along with its price, area, teleport point
 * and item modifiers. SetNpc stores the character, clears Occupied and hands this game object to
 * the character as its dynamic target. ReleaseNpc clears the holder only when the caller is the
 * current holder. IsBusy reports the claim only on nodes that can become busy. Destruct drops both
 * references before destroying the game object.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop.LevelManagement;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    /// <summary>
    /// A node characters walk to. One character holds it at a time: SetNpc claims it and makes it
    /// the character's walk target, ReleaseNpc frees it again.
    /// </summary>
    public class TargetMono : MonoBehaviour
    {
        public ExternalBehavior BehTree;
        public AreaManager.Areas Location = AreaManager.Areas.All;
        public Transform TeleportDestination;
        public UObjectBase parentUObj;
        public int price;
        public bool CanBecomeBusy = true;
        public bool Locked;
        public bool Occupied;
        public bool isEnabled = true;

        private NpcBase _currentNpc;
        private bool _masked;
        private TargetSpawnerData _spawnerData = new TargetSpawnerData();
        private List<NpcStatusDataController.StatusModE> _itemMods = new List<NpcStatusDataController.StatusModE>();
        private int _itemModsOwnerId;
        private readonly List<PolygonRuntime> _behCasts = new List<PolygonRuntime>();

        public NpcBase CurrentNpc
        {
            get { return _currentNpc; }
        }

        /// <summary>
        /// On nodes with CanBecomeBusy false, this always reads false, so callers checking IsBusy
        /// see the node as free even while a character holds it.
        /// </summary>
        public bool IsBusy
        {
            get { return CanBecomeBusy && _currentNpc != null; }
        }

        public bool IsOccupied
        {
            get { return Occupied; }
        }

        public void SetNpc(NpcBase npc)
        {
            // Nothing here checks IsBusy: a second call replaces the holder. A null npc is stored,
            // then throws at SetDynamicTarget.
            _currentNpc = npc;
            Occupied = false;
            npc.SetDynamicTarget(gameObject);
        }

        public void ReleaseNpc(NpcBase npc)
        {
            // A release from anyone but the holder is ignored. For example, A claims, B claims, A
            // releases: B stays the holder.
            if (_currentNpc != npc)
                return;
            _currentNpc = null;
            Occupied = false;
        }

        public TargetSpawnerData GetTargetSpawnerData()
        {
            return _spawnerData;
        }

        public List<NpcStatusDataController.StatusModE> GetItemModList()
        {
            return _itemMods;
        }

        public void SetItemModList(List<NpcStatusDataController.StatusModE> mods, int ownerId)
        {
            // The list is copied, so later edits to the caller's list do not reach this node.
            // GetItemModList hands out the stored list itself.
            _itemMods = new List<NpcStatusDataController.StatusModE>(mods);
            _itemModsOwnerId = ownerId;
        }

        public void SetLabel(string label)
        {
            gameObject.name = label;
        }

        public void SetActive(bool state)
        {
            isEnabled = state;
            gameObject.SetActive(state);
        }

        public void Masked(bool state)
        {
            _masked = state;
        }

        /// <summary>True when a wall (layers 8 and 11) overlaps the node.</summary>
        public bool IsColliding()
        {
            // Uses a sphere of radius 5 around the node's position, and one overlapping collider
            // is enough.
            return Physics.OverlapSphere(transform.position, 5f, 2304).Length > 0;
        }

        public void ShowIcon(bool state)
        {
            // Inactive children are searched too, so ShowIcon(true) can find a hidden icon. Only
            // the first sprite found is changed.
            tk2dBaseSprite icon = GetComponentInChildren<tk2dBaseSprite>(true);
            if (icon != null)
                icon.gameObject.SetActive(state);
        }

        public void SetIconColor(Color color)
        {
            tk2dBaseSprite icon = GetComponentInChildren<tk2dBaseSprite>(true);
            if (icon != null)
                icon.color = color;
        }

        public void RemoveBehCast(PolygonRuntime cast)
        {
            _behCasts.Remove(cast);
        }

        public void Destruct()
        {
            // Object.Destroy runs at the end of the frame, so the holder is cleared at once and
            // IsBusy reads false straight away.
            _currentNpc = null;
            parentUObj = null;
            Destroy(gameObject);
        }
    }
}
