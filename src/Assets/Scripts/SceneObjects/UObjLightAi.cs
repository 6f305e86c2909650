/*
 * Drives a placeable light item that works a zone built from its ray constructor and, in workshop
 * play mode, shows a sign and a progress bar. UpdatePlayerItemData derives the durability percent,
 * efficiency, duration and cooldown from item data. Use calls Activate, which spends one supply,
 * starts a per-frame duration counter and a fun-power tick that applies status mods to NPCs inside
 * the zone. When the duration runs out, Deactivate stops both, fades fun power and schedules Reset
 * after the cooldown, which returns the supply. UpdatePolygon keeps the zone in step with the
 * object's position and visibility.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Controllers.Objects.LaserLight;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;
using FrameManager = Assets.Scripts.Core.FrameManager;

namespace Assets.Scripts.SceneObjects
{
    public class UobjLightAi : UObjectBase
    {
        /// <summary>
        /// Stays false until the first ChangeDirection call, which only sets it, so mirroring
        /// starts with the second call.
        /// </summary>
        private bool _direction;

        /// <summary>
        /// Set while the object is moving, so the first still tick after a move casts nodes and
        /// recomputes efficiency exactly once.
        /// </summary>
        private bool _movedPrevFrame;

        /// <summary>
        /// Last seen world position; UpdatePolygon compares against it to detect movement.
        /// </summary>
        private Vector3 _transformCache;

        /// <summary>
        /// Flips between 180 and 0; the current value is applied as buv's y rotation before it
        /// flips.
        /// </summary>
        private int _angle = 180;

        private GameObject _polygonContaier;

        private PolygonRuntime _polygonRuntime;

        private UObjectRayConstructor _objConstructor;

        private bool _enableLight;

        /// <summary>
        /// Both timing values come from the party item data in UpdatePlayerItemData and stay 0
        /// until then.
        /// </summary>
        private float _durationInSec;

        private float _cooldown;

        private IUObjCompatibility _uObjCompatibility;

        private ItemViewFlow _itemViewFlow;

        private Collider _colliderNormal;

        private tk2dSpriteAnimator _uobjLightSing;

        private ProgressBarController _progressBarController;

        /// <summary>
        /// Seconds elapsed since Activate; compared against _durationInSec each frame.
        /// </summary>
        private float _time;

        /// <summary>
        /// Durability ratio curHp / maxHp; starts at 1 so efficiency is unscaled until
        /// UpdateDurability runs.
        /// </summary>
        private float _percent = 1;

        /// <summary>
        /// Divided by 60 cubed in Init, giving a required node count per cubic unit of radius.
        /// </summary>
        private float _nodesForMaxEfficiencyPerRadius60 = 10;

        /// <summary>
        /// Bar position stored while no bar exists yet; InitProgressBar applies it when the bar is
        /// built.
        /// </summary>
        private Vector3 _barPos = Vector3.zero;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            Normal.SetActive(true);
            _transformCache = transform.position;
            _objConstructor = gameObject.GetComponent<UObjectRayConstructor>();
            _polygonContaier = GameObjectManager.GOManager.GetChildByName(gameObject, "PolygonContainer");
            if (_polygonContaier != null)
            {
                var go = GameObjectManager.GOManager.Instantiate(_objConstructor.PolygonDrawer);
                GameObjectManager.GOManager.SetParent(_polygonContaier, go, true);
                _polygonRuntime = go.GetComponent<PolygonRuntime>();
            }
            // The polygon is moved to the raycast point before Init so the zone is built from that
            // origin.
            _polygonRuntime.transform.position = GetRaycastPosition();
            _polygonRuntime.Init(_objConstructor);
            // First polygon refresh; it runs before any item data or activation.
            AddTimer(1, UpdatePolygon, false);
            // The compatibility component is optional and only drives state changes when buv is
            // null.
            var _pre = clip.transform.Find("Normal/Light");
            if (_pre != null)
            {
                _uObjCompatibility = _pre.GetComponent<IUObjCompatibility>();
            }

            _weapon = new Weapons.Weapon(Weapons.Weapon.WeaponTypeE.AddFun);
            var go1 = GameObjectManager.GOManager.LoadFromResources("Stuff/UObjLightSign");
            GameObjectManager.GOManager.SetParent(GetSignAnchor(), go1, true);
            GameObjectManager.GOManager.SetZ(go1, -0.001f, true);
            _uobjLightSing = go1.GetComponent<tk2dSpriteAnimator>();
            // The sign starts hidden and is shown only in workshop play mode.
            _uobjLightSing.gameObject.SetActive(false);

            if (GameController.Instance.IsWorkshopPlayMode)
            {
                GetUobjectUIController().GetInventoryHealthPoints().
                    SetActive(true);
                _uobjLightSing.gameObject.SetActive(true);
                InitProgressBar();
                // The bar is built now but stays hidden until Activate shows it.
                _progressBarController.gameObject.SetActive(false);
            }

            SetStatusBarText("start light");
            // Example: 10 / 216000; at radius 60 the zone needs 10 nodes for full efficiency, at
            // radius 120 it needs 80.
            _nodesForMaxEfficiencyPerRadius60 /= Mathf.Pow(60f, 3);
            _colliderNormal = Normal.GetComponent<Collider>();
            _itemViewFlow = new ItemViewFlow(clip);
        }

        private void UpdateFunPower()
        {
            // Outside workshop play mode, and while the light is off, the tick does nothing.
            if (!GameController.Instance.IsWorkshopPlayMode)
            {
                return;
            }

            if (!_enableLight)
            {
                return;
            }
            
            List<NpcBase> npcs = _polygonRuntime.GetNpcInZone();
            List<NpcStatusDataController.StatusModE> mods = GetModTemplateList(false);
            // Mods from both template lists are merged, so each NPC reacts to all of them on every
            // tick.
            mods.AddRange(GetModTemplateList(true));

            float accept_val = PartyData.GetAcceptItemValue(
                PartyData.WinScreenData.ThemeType, playerItemData.id_item);
            
            if (npcs.Count > 0)
            {
                funPower = CalculationController.CalcPower(
                    playerItemData.power,
                    accept_val,
                    Efficiency);
            }
            
            // With NPCs present, fun power is recalculated and every NPC reacts to each mod; the
            // decay below runs only on ticks when the zone is empty.
            if (npcs.Count > 0)
            {
                foreach (NpcBase npc in npcs)
                {
                    foreach (NpcStatusDataController.StatusModE mod in mods)
                    {
                        npc.StatusData.ReactToMod(mod);
                    }
                }
                return;
            }

            if (funPower > 0)
            {
                funPower--;
            }
        }

        private void UpdateDurability()
        {
            // The radius is captured only once, while startRadius is still 0, and is then
            // reapplied on every later update.
            if (playerItemData.startRadius == 0)
            {
                playerItemData.startRadius = _polygonRuntime.GetRadius();
            }

            int maxHp = playerItemData.maxHp;
            int curHp = playerItemData.curHp;
            // Float division, for example 30 / 60 gives 0.5; a maxHp of 0 yields infinity or NaN
            // instead of an exception.
            _percent = (float)curHp / (float)maxHp;

            GetUobjectUIController()
                .GetProgressBarController()
                .ChangeMaxAvailableProgress(_percent);

            _polygonRuntime.SetRadius(playerItemData.startRadius);
        }

        private void SetEfficiency()
        {
            // Efficiency counts only while the zone mesh is visible or in workshop play mode;
            // otherwise it is forced to 0.
            if (_polygonRuntime.MeshRendererEnabled() ||
                GameController.Instance.IsWorkshopPlayMode)
            {
                int nodes = _polygonRuntime.GetNodesCount();
                float radius = playerItemData == null
                    ? _polygonRuntime.GetRadius()
                    : playerItemData.startRadius;

                // Example: 5 nodes at radius 60 gives 5 / 10 = 0.5, then times _percent 0.8 gives
                // 0.4; node counts above the need clamp to 1.
                Efficiency =
                    Mathf.Clamp(nodes / (_nodesForMaxEfficiencyPerRadius60 * Mathf.Pow(radius, 3)), 0f, 1f)
                    * _percent;
            }
            else
            {
                Efficiency = 0;
            }
        }

        public override void UpdatePlayerItemData()
        {
            base.UpdatePlayerItemData();
            // Durability runs first because SetEfficiency reads the _percent and startRadius it
            // sets.
            UpdateDurability();
            SetEfficiency();
            // Fun power restarts at 0 whenever item data is refreshed.
            funPower = 0;

            PartyItemData i = PartyData.GetItemDataWithID(playerItemData.id_item);

            if (i != null)
            {
                _durationInSec = i.duration;
                _cooldown = i.cooldown;
            }
        }

        public void ChangeDirection()
        {
            // The first call only sets the flag; each later call mirrors the zone's local x and
            // flips buv between 0 and 180 degrees.
            if (_direction)
            {
                Vector3 pos = _polygonRuntime.transform.localPosition;

                if (_angle == 180)
                {
                    buv.transform.localEulerAngles = new Vector3(0, _angle);
                    _polygonRuntime.transform.localPosition = new Vector3(-pos.x, pos.y, pos.z);
                    _angle = 0;
                }
                else if (_angle == 0)
                {
                    buv.transform.localEulerAngles = new Vector3(0, _angle);
                    _polygonRuntime.transform.localPosition = new Vector3(-pos.x, pos.y, pos.z);
                    _angle = 180;
                }
            }
            else
            {
                _direction = true;
            }

            // The flow view is resized after every call, including the first one that only sets
            // the flag.
            _itemViewFlow.SetSize(_colliderNormal);
        }

        public override void LightSetDir()
        {
            ChangeDirection();
        }

        public override bool LightFlip(bool conversely = false)
        {
            if (conversely == true)
            {
                // Reverse steps decrement the direction and wrap from Up to Left; forward steps
                // increment it and wrap from Left to Up, so the cycle treats Up and Left as its
                // end values.
                if (_objConstructor.DirectionType == UObjectRayConstructor.DirectionE.Up)
                {
                    _objConstructor.DirectionType = UObjectRayConstructor.DirectionE.Left;
                }
                else
                {
                    _objConstructor.DirectionType--;
                }
            }
            else
            {
                if (_objConstructor.DirectionType == UObjectRayConstructor.DirectionE.Left)
                {
                    _objConstructor.DirectionType = UObjectRayConstructor.DirectionE.Up;
                }
                else
                {
                    _objConstructor.DirectionType++;
                }
            }

            // The zone is rebuilt right away so the new direction takes effect before the next
            // polygon tick.
            _polygonRuntime.RebuildZone(_objConstructor);
            return true;
        }

        public override void SetFlowColor(Color color)
        {
            _itemViewFlow.SetColor(color);
        }

        private void InitProgressBar()
        {
            GameObject go1 = GameObjectManager.GOManager.LoadFromResources("Stuff/ProgressBarSquare");
            _progressBarController = go1.GetComponent<ProgressBarController>();
            _progressBarController.Init(ProgressBarController.ProgressBarTypeE.Small);
            _progressBarController.ChangeState(ProgressBarController.SignStatesE.Light);
            GameObjectManager.GOManager.SetParent(GetSignAnchor(), go1, true);
            GameObjectManager.GOManager.SetPosition(_progressBarController.gameObject, _barPos, true);
        }

        public override void ChangeProgressBarPos(Vector3 pos)
        {
            // Once the bar exists, the passed position is ignored and the anchor's own bar
            // position is used instead.
            if (_progressBarController != null)
            {
                GameObjectManager.GOManager.SetPosition(_progressBarController.gameObject, GetSignAnchorController().ProgressBarPos(), true);
            }
            else
            {
                _barPos = pos;
            }
        }

        public override void Use()
        {
            base.Use();
            // Activation is skipped when the item is not enabled, after the base Use has run.
            if (!CheckItemEnable())
            {
                return;
            }

            if (GameController.Instance.IsWorkshopPlayMode)
            {
                _uobjLightSing.gameObject.SetActive(false);
                if (Active != null)
                {

                    Active.SetActive(false);
                }
            }

            Activate();
        }

        public override void Activate()
        {
            // The fun tick is scheduled even outside workshop play mode, but UpdateFunPower
            // returns there without acting.
            AddTimer(120, UpdateFunPower, false);

            if (!GameController.Instance.IsWorkshopPlayMode)
            {
                return;
            }

            _enableLight = true;
            // Spends one supply; Reset gives it back after the cooldown.
            PlayerItemDataController.UpdateSupplyCount(playerItemId, -1);
            QuestContoller.Instance.ProcessValueForQuest(
                QuestTrigger.TriggerType.LightActivateCount, 1, false);
            if (_progressBarController != null)
            {
                _progressBarController.gameObject.SetActive(true);
                _progressBarController.ChangeProgressPercentage(100f);
                // The bar's maximum is the duration in seconds, matching the _time values sent by
                // CalcTimeProgress.
                _progressBarController.SetMaxValue(_durationInSec);
            }

            if (buv != null)
            {
                buv.Play("Enable");
            }
            else if (_uObjCompatibility != null)
            {

                _uObjCompatibility
                    .ChangeState(LaserLightStates.Enable);
            }

            _time = 0;
            // Registered once per activation and run every frame until Deactivate or OnDestroy
            // removes it.
            FrameManager.FrameCreator.AddNormal(CalcTimeProgress, 0);

        }

        private void CalcTimeProgress()
        {
            _progressBarController
                .ChangeValue(_time, true);
            // The bar shows the time from before this frame's increment; the check against the
            // duration then uses the updated value.
            _time += Time.deltaTime;
            if (_time >= _durationInSec)
            {
                Deactivate();
            }
        }

        private void Deactivate()
        {
            // The per-frame counter is removed first so it cannot call Deactivate again.
            FrameManager.FrameCreator.RemoveNormal(CalcTimeProgress);

            if (_progressBarController != null)
            {
                _progressBarController.ChangeProgressPercentage(0);
                _progressBarController.gameObject.SetActive(false);
            }

            _enableLight = false;
            // Existing timers are cleared first so the fun-power tick stops. The polygon update,
            // the fade and the cooldown reset are scheduled after this.
            DeleteTimers();
            AddTimer(1, UpdatePolygon, false);
            FadePower(60);
            if (buv != null)
            {
                buv.Play("Disable");
            }
            else if (_uObjCompatibility != null)
            {
                _uObjCompatibility
                    .ChangeState(LaserLightStates.Disable);
            }

            // Reset runs once the cooldown has passed, making the item usable again.
            AddTimer(_cooldown, Reset, true);
        }

        protected override void Reset()
        {
            base.Reset();
            if (Active != null)
            {
                Active.SetActive(true);
            }

            // Returns the supply spent in Activate.
            PlayerItemDataController.UpdateSupplyCount(playerItemId, 1);
            // Controllers are re-shown to match the tool slot currently selected.
            UObjectsController.ShowControllerToToolType(WindowsController.Instance.ToolWindow.GetCurrentSlotType());
        }

        private void FadePower(int speed)
        {
            // After each tick the method schedules itself again, so fun power keeps dropping by 1
            // every speed units until the timers are cleared.
            AddTimer(speed, delegate
            {
                if (funPower > 0)
                {
                    funPower--;
                }

                FadePower(speed);
            }, true);
        }

        public override void EnabledPoligon(bool state)
        {
            _polygonRuntime.SetMeshRendererEnabled(state);
        }

        private void UpdatePolygon()
        {
            // The visibility checks run in order and the last match wins: an open speaker zone in
            // workshop play mode shows the mesh even if an earlier check hid it.
            if (GameController.Instance.IsWorkshopPlayMode &&
                _polygonRuntime.MeshRendererEnabled())
            {
                _polygonRuntime.SetMeshRendererEnabled(false);
            }

            if (!CheckItemEnable())
            {
                _polygonRuntime.SetMeshRendererEnabled(false);
            }

            if (GameController.Instance.IsWorkshopPlayMode &&
                WindowsController.Instance.FunBarWindow.isShowSpeakerZone)
            {
                _polygonRuntime.SetMeshRendererEnabled(true);
            }

            // While the object moves, the zone is rebuilt each tick; on the first tick after it
            // stops, nodes are cast and efficiency is recomputed.
            if (_transformCache != transform.position)
            {
                _transformCache = transform.position;
                _polygonRuntime.RebuildZone(_objConstructor);
                _movedPrevFrame = true;
            }
            else if (_movedPrevFrame)
            {
                _movedPrevFrame = false;
                _polygonRuntime.CastNodes(false, gameObject.GetInstanceID());
                SetEfficiency();
            }
        }

        private void OnDestroy()
        {
            FrameManager.FrameCreator.RemoveNormal(CalcTimeProgress);
            // Every target drops its cast from this polygon before the reference is cleared.
            TargetController
                .GetAllTargets()
                .ForEach(e => { e.RemoveBehCast(_polygonRuntime); });

            _uobjLightSing = null;
            _polygonRuntime = null;
            _objConstructor = null;
            _colliderNormal = null;
            _uobjLightSing = null;
            _itemViewFlow = null;
            Destruct();
        }
    }
}
