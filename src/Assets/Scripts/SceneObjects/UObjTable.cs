/*
 * Runs a supply table. It has two sets of target nodes, one in its Horizontal child and one in its
 * Vertical child, and only the set for the current direction is registered with TargetController.
 * Durability (curHp/maxHp) locks a seeded random part of that set. Collisions found while the
 * table is being placed give Efficiency. The supply count drives a progress bar and an optional
 * SupplyVisualizator. The steps must run in order: ChangeDirection fills _currentTargetList, then
 * UpdateFoodNodes sets _countAllNodes, which UpdateDurability and UpdateNodes divide by. Fire mods
 * are pushed to the nodes as well.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Npc;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTable : UObjectBase
    {
        public enum TableDirectionE
        {
            Vertical,
            Horizontal,
        }

        private tk2dSpriteAnimator _animation;
        /// <summary>
        /// Last position UpdateNodes saw; a difference from transform.position means the table
        /// moved.
        /// </summary>
        private Vector3 _transformCache;
        private GameObject _verticalContainer;
        private GameObject _horizontalContainer;
        private ItemViewFlow _itemViewFlow;
        private Collider _colliderNormal;
        /// <summary>
        /// When set, moving the table disables every node and zeroes Efficiency instead of testing
        /// collisions.
        /// </summary>
        private bool _ignoreCast;
        private List<TargetMono> _horTargetsList = new List<TargetMono>();
        private List<TargetMono> _vertTargetsList = new List<TargetMono>();
        /// <summary>
        /// Nodes of the active direction only, refilled by SwitchFoodNodes.
        /// </summary>
        private List<TargetMono> _currentTargetList = new List<TargetMono>();
        private TableDirectionE _tableDirection = TableDirectionE.Horizontal;
        /// <summary>
        /// Size of the active node set, set by UpdateFoodNodes; denominator for both Efficiency and
        /// the durability node count.
        /// </summary>
        private int _countAllNodes;
        /// <summary>
        /// Tint given to nodes locked by durability.
        /// </summary>
        private Color _colorLockNode = new Color(0.455f, 0.000f, 0.000f);
        /// <summary>
        /// Efficiency snapshot; a forced UpdateNodes shows the progress bar only when the current
        /// value differs from it.
        /// </summary>
        private float _cashedEfficiency;
        private bool isChangedEfficiency;
        private SupplyVisualizator _supplyVisualizator;
        /// <summary>
        /// Lets the visualizator lookup run once, even when it finds nothing.
        /// </summary>
        private bool _foundSupplyVisualizator;
        private ProgressBarController _progressBarController;
        /// <summary>
        /// Position kept when ChangeProgressBarPos runs before the bar exists; InitProgressBar
        /// applies it.
        /// </summary>
        private Vector3 _barPos = Vector3.zero;
        
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _animation = GOManager.GetChildByName(gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();
            _transformCache = transform.position;
            Normal.SetActive(true);
            _horizontalContainer = GOManager.GetChildByName(Normal, "Horizontal");
            _verticalContainer = GOManager.GetChildByName(Normal, "Vertical");
            // A missing container leaves the matching list empty rather than null, so the ForEach
            // calls below stay valid.
            if (_horizontalContainer != null)
            {
                _horTargetsList = _horizontalContainer.GetComponentsInChildren<TargetMono>().ToList();
            }
            if (_verticalContainer != null)
            {
                _vertTargetsList = _verticalContainer.GetComponentsInChildren<TargetMono>().ToList();
            }
            //HP info
            if (GameController.Instance.IsWorkshopPlayMode)
            {
                GetUobjectUIController().GetInventoryHealthPoints().SetActive(true);
            }
            _colliderNormal = Normal.GetComponent<Collider>();
            _itemViewFlow = new ItemViewFlow(clip);
            // Without force, UpdateNodes acts only after the position has changed from the one
            // cached above.
            AddTimer(2, () =>
            {
                    UpdateNodes();
            }, false);
            SetStatusBarText("Supply table");
            InitProgressBar();
        }

        public void SetIgnoreCast(bool value)
        {
            _ignoreCast = value;
        }

        public override void Use()
        {
            base.Use();
        }

        public override void SetFireChance(float value)
        {
            // Range(0, 100) returns 0 to 99, so value works as a percentage: with value 30, rolls
            // 0 to 29 start a fire, a 30% chance. A fire sets curHp to 0. After a delay of 100 to
            // 199, the emergency trigger fires only if the Firealert mod is still active.
            int rand = Random.Range(0, 100);
            if (IsEquipment && IsInRoom() && rand < value)
            {
                GetUobjectUIController().GetItemIconController().SetMods(true, NpcStatusDataController.StatusModE.Firealert);
                GetUobjectUIController().GetItemIconController().ShowMod(true);
                AddModActive(NpcStatusDataController.StatusModE.Firealert, true);
                playerItemData.curHp = 0;
                SetNodeModActive();
                AddTimer(Random.Range(100, 200),
                    () =>
                    {
                        if (GetModActiveList(true).Contains(NpcStatusDataController.StatusModE.Firealert))
                        {
                            TriggerController.Instance.ProcessTriggerListener("FireEmergencyEvent", "FireEmergencyEvent", 1);
                        }
                    }, true);
            }
        }

        public override void PutOutTheFire()
        {
            base.PutOutTheFire();
            SetNodeModActive();
        }

        private void SetNodeModActive()
        {
            // Each current node gets the template mods plus the active ones, keyed by this table's
            // instance id.
            List<NpcStatusDataController.StatusModE> modList = new List<NpcStatusDataController.StatusModE>();
            modList.AddRange(GetModTemplateList());
            modList.AddRange(GetModActiveList(true));

            _currentTargetList.ForEach(e =>
            {
                e.SetItemModList(modList, gameObject.GetInstanceID());
            });
        }

        private void UpdateFoodNodes()
        {
            int price = PlayerItemDataController.GetSupplyPrice(playerItemId);
            List<NpcStatusDataController.StatusModE> modList = new List<NpcStatusDataController.StatusModE>();
            modList.AddRange(GetModTemplateList());
            modList.AddRange(GetModTemplateList(true));
            _currentTargetList.ForEach(e =>
            {
                // Registration, white tint, price and owner are reapplied to every node, which
                // clears any earlier lock tint.
                TargetController.AddTarget(e);
                e.SetIconColor(Color.white);
                e.price = price;
                e.SetItemModList(modList, gameObject.GetInstanceID());
                e.parentUObj = this;
            });
            _countAllNodes = _currentTargetList.Count;
        }

        private void SwitchFoodNodes(TableDirectionE dir)
        {
            // Both sets are removed first, so only the set chosen below is registered again by
            // UpdateFoodNodes.
            _horTargetsList.ForEach(e => TargetController.GetAllTargets().Remove(e));
            _vertTargetsList.ForEach(e => TargetController.GetAllTargets().Remove(e));
            int price = PlayerItemDataController.GetSupplyPrice(playerItemId);
            _currentTargetList.Clear();
            // Horizontal is used only when it has nodes. Any other case falls back to the vertical
            // set, even if Horizontal was requested.
            if (dir == TableDirectionE.Horizontal && _horTargetsList.Count > 0)
            {
                _verticalContainer.SetActive(false);
                _horizontalContainer.SetActive(true);
                _currentTargetList.AddRange(_horTargetsList);
            }
            else
            {
                _verticalContainer.SetActive(true);
                if (_horizontalContainer != null)
                {
                    _horizontalContainer.SetActive(false);
                }
                _currentTargetList.AddRange(_vertTargetsList);
            }
            // Before item data exists, node setup waits; OnCompleteFindPlayerItemData runs
            // UpdateFoodNodes later.
            if (playerItemData != null)
            {
                UpdateFoodNodes();
                UpdateDurability();
            }
        }

        private void UpdateTargetList(List<TargetMono> targetList)
        {
            // Keeps registration in step with each node's isActiveAndEnabled, adding or removing
            // as needed.
            for (int i = 0; i < targetList.Count; i++)
            {
                if (targetList[i].isActiveAndEnabled && !TargetController.GetAllTargets().Contains(targetList[i]))
                {
                    TargetController.AddTarget(targetList[i]);
                }
                if (!targetList[i].isActiveAndEnabled)
                {
                    TargetController.GetAllTargets().Remove(targetList[i]);
                }
            }
        }

        public void UpdateDurability()
        {
            // The seed is chosen once and stored on the item data. Range(1, int.MaxValue) never
            // returns 0, so the same nodes lock on every call for that item.
            if (playerItemData.targetsSeed == 0)
            {
                playerItemData.targetsSeed = Random.Range(1, int.MaxValue);
            }
            System.Random randomNod = new System.Random(playerItemData.targetsSeed);
            int _hp01 = playerItemData.maxHp;
            int _cur_hp01 = playerItemData.curHp;
            float proc = (1f * _cur_hp01) / _hp01;
            GetUobjectUIController().GetProgressBarController().ChangeMaxAvailableProgress(proc);
            // Example: 8 nodes with curHp 30 of maxHp 100 gives proc 0.3 and 2.4 rounded to 2.
            // Enabled nodes are then disabled and tinted at random until 2 remain.
            int availableCount = Mathf.RoundToInt(_countAllNodes * proc);
            List<TargetMono> availableCountList = _currentTargetList.Where(e => e.isEnabled).ToList();

            while (availableCountList.Count > 0 && availableCountList.Count > availableCount)
            {
                int index = randomNod.Next(0, availableCountList.Count);
                TargetMono elem = availableCountList.ToList()[index];
                elem.isEnabled = false;
                elem.SetIconColor(_colorLockNode);
                availableCountList.Remove(elem);
            }
        }
        public override void OnCompleteFindPlayerItemData()
        {
            base.OnCompleteFindPlayerItemData();
            UpdateFoodNodes();
        }

        public override void UpdatePlayerItemData()
        {
            base.UpdatePlayerItemData();
            UpdateDurability();
            // The callback does nothing while the table is already burning. It rolls a new fire
            // chance only if Firealert is among the template mods.
            playerItemData.OnUpdateSupply = () =>
            {
                if (GetModActiveList(true).Contains(NpcStatusDataController.StatusModE.Firealert))
                {
                    return;
                }
                if (GetModTemplateList(true).Contains(NpcStatusDataController.StatusModE.Firealert))
                {
                    SetFireChance(NpcModController.getMod(NpcStatusDataController.StatusModE.Firealert).chance);
                }
            };
        }

        public override void CashedEfficiency()
        {
            _cashedEfficiency = Efficiency;
        }

        public override void UpdateNodes(bool forse = false)
        {
            // There are three cases. If the table moved while casting is ignored, every node is
            // disabled and Efficiency is 0. If it moved otherwise, or force is set, collisions are
            // tested. If neither holds, only the cache is refreshed.
            if (_transformCache != transform.position && _ignoreCast)
            {
                _currentTargetList.ForEach(e => e.SetActive(false));
                UpdateTargetList(_currentTargetList);
                Efficiency = 0.0f;
            }
            else if (_transformCache != transform.position || forse)
            {
                int availableNodesCount = 0;
                foreach (TargetMono elem in _currentTargetList)
                {
                    bool state = elem.IsColliding();
                    if (state == false && elem.isEnabled)
                    {
                        availableNodesCount++;
                    }
                    elem.SetActive(!state);
                }
                UpdateTargetList(_currentTargetList);
                // Only free and enabled nodes count. For example, 4 of 6 nodes gives 4/6 ≈ 0.67.
                Efficiency = availableNodesCount / (float)_countAllNodes;
                if (forse)
                {                 
                    bool state = !(_cashedEfficiency == Efficiency);
                    GetUobjectUIController().GetProgressBarController().SetActive(state);
                } 
            }
            // The cache is refreshed on every call, so the next call without force detects only a
            // new move.
            _transformCache = transform.position;
        }
        
        public SupplyVisualizator GetTableSupplyVisualizator()
        {
            // A "SupplyController" child directly under Normal wins. Otherwise, when both
            // direction-specific ones exist, the one that matches _tableDirection and is active is
            // used; when only one exists, it is used if active. Anything else returns null.
            var ctr = GOManager.GetChildByName(Normal, "SupplyController");
            if(ctr != null)
            {
                return ctr.GetComponent<SupplyVisualizator>();
            } else { 
                var verticctr = Normal.transform.Find("Vertical/SupplyController");
                var horizctr = Normal.transform.Find("Horizontal/SupplyController");
                if (verticctr != null && horizctr != null)
                {
                    if (_tableDirection == TableDirectionE.Horizontal && horizctr.gameObject.activeSelf)
                    {
                        return horizctr.GetComponent<SupplyVisualizator>();
                    }
                    if (_tableDirection == TableDirectionE.Vertical && verticctr.gameObject.activeSelf)
                    {
                        return verticctr.GetComponent<SupplyVisualizator>();
                    }
                }
                else if (horizctr != null && horizctr.gameObject.activeSelf)
                {
                    return horizctr.GetComponent<SupplyVisualizator>();
                }
                else if (verticctr != null && verticctr.gameObject.activeSelf)
                {
                    return verticctr.GetComponent<SupplyVisualizator>();
                }
            }
            return null;
        }

        public override void UpdatePlayerItemDataSPL()
        {
            if (!_foundSupplyVisualizator)
            {
                _supplyVisualizator = GetTableSupplyVisualizator();
                if (_supplyVisualizator != null)
                {
                    _supplyVisualizator.Init();
                }               
                _foundSupplyVisualizator = true;
            }
            // Equal counts take the full branch, which also covers a maxSupplyCount of 0 with a
            // supplyCount of 0 and so avoids dividing by zero.
            if(playerItemData.supplyCount == playerItemData.maxSupplyCount)
            {

                if (_supplyVisualizator != null)
                {
                    _supplyVisualizator.Activate();
                }

                _progressBarController.ChangeProgressPercentage(100f);
                _progressBarController.ChangeState(ProgressBarController.SignStatesE.Food);

            }
            else
            {
                float value = playerItemData.supplyCount / (float)playerItemData.maxSupplyCount;

                if (_supplyVisualizator != null)
                {
                    _supplyVisualizator.SetSupplyVal(value);
                }

                _progressBarController.ChangeValue01(value, false);
                // Example: 3 of 20 supplies gives 0.15, which already shows the recharge tip.
                if (value <= 0.15)
                {
                    TipController.ShowTip(TipController.TipMessageE.RechargFoodDrink, true);
                }
            }
        }

        private void InitProgressBar()
        {
            var pbPrefab = GOManager.LoadFromResources("Stuff/ProgressBarSquare", null);
            _progressBarController = pbPrefab.GetComponent<ProgressBarController>();
            _progressBarController.Init(ProgressBarController.ProgressBarTypeE.Small, true);
            _progressBarController.ChangeState(ProgressBarController.SignStatesE.Food);
            GOManager.SetParent(GetSignAnchor(), pbPrefab, true);
            // _barPos is Vector3.zero unless ChangeProgressBarPos ran before the bar was created.
            GOManager.SetPosition(_progressBarController.gameObject, _barPos, true);
        }

        public override void ChangeProgressBarState(ProgressBarController.SignStatesE state)
        {
            if (_progressBarController == null)
            {
                return;
            }
            _progressBarController.ChangeState(state);
        }

        public override void ChangeProgressBarPos(Vector3 pos)
        {
            // Once the bar exists, the pos argument is not used; the position comes from the sign
            // anchor controller.
            if (_progressBarController != null)
            {
                GOManager.SetPosition(_progressBarController.gameObject, GetSignAnchorController().ProgressBarPos(), true);
            }
            else
            {
                _barPos = pos;
            }
        }

        public override void ShowSupplyProgressbar(bool value)
        {
            _progressBarController.SetActive(value);
        }
        
        public override void EnabledNodeIcon(bool state)
        {
            // Both sets are updated whatever the direction, so the hidden set matches once the
            // table rotates.
            _horTargetsList.ForEach(e => e.ShowIcon(state));
            _vertTargetsList.ForEach(e => e.ShowIcon(state));
        }

        private void ChangeDirection(TableDirectionE dir)
        {
            // The direction is stored in the spawner data by name, and that name is also the
            // animation clip played below when it exists.
            GetSpawnerData().TableDirection = dir.ToString();
            _tableDirection = dir;
            //repos buttons and sign depends on table
            GetUobjectUIController().RepositionButtonsAndSigns(_tableDirection == TableDirectionE.Horizontal);
            if (_animation != null && _animation.GetClipByName(GetSpawnerData().TableDirection) != null)
            {
                _animation.Play(GetSpawnerData().TableDirection);
            }
            SwitchFoodNodes(dir);
        }

        public override void TableSetDir(TableDirectionE dir)
        {
            _tableDirection = dir;
            ChangeDirection(_tableDirection);
            _itemViewFlow.SetSize(_colliderNormal);
            UpdateBoxColliderSize();
        }

        public override bool TableRotate()
        {
            int dir = (int) _tableDirection;
            dir += 1;
            // Cycles through the enum values. From Horizontal (1), 1 + 1 = 2 reaches the count of
            // 2 and wraps to Vertical (0). It always returns true.
            if (dir >= System.Enum.GetNames(typeof(TableDirectionE)).Length)
            {
                dir = 0;
            }
            _tableDirection = (TableDirectionE) (dir);
            ChangeDirection(_tableDirection);
            _itemViewFlow.SetSize(_colliderNormal);
            UpdateBoxColliderSize();
            return true;
        }

        public TargetMono GetSupplyNode()
        {
            // Falls back to the first vertical node, and gives null when that list is empty too.
            if (_tableDirection == TableDirectionE.Horizontal && _horTargetsList.Count > 0)
            {
				return _horTargetsList.FirstOrDefault();
			}
            return _vertTargetsList.FirstOrDefault();
        }

        public override void SetFlowColor(Color color)
        {
            _itemViewFlow.SetColor(color);
        }

        private void OnDestroy()
        {
            DeleteTimers();

            // Both sets are deregistered, not just the active one, since either may still be in
            // TargetController's list. The item view flow is destroyed before the base Destruct.
            _horTargetsList.ForEach(e => TargetController.RemoveTarget(e, false));
            _vertTargetsList.ForEach(e => TargetController.RemoveTarget(e, false));
            _horTargetsList.Clear();
            _vertTargetsList.Clear();
            _animation = null;
            _horizontalContainer = null;
            _verticalContainer = null;
            _itemViewFlow.Destruct();

            Destruct();
        }
    }
}
