/*
 * Drives the player-controlled character each frame by reading input, moving and animating the
 * character and dispatching its actions. Init attaches a CharacterController to the character's
 * clip and registers the interaction scan, the usable-object scan, touch handling, UpdateControll
 * and CharController.UpdateCode with FrameCreator; Destruct removes the same callbacks. The two
 * scans first reset and then set per-frame flags on NPCs and usable objects, such as
 * PlayerInRange, ShowPickSign and IsPlayerInRange, and the use and pick methods act on these
 * through UObjectsController and NpcController. UpdateControll copies input into private flags
 * through StateUpdate and then runs at most one of the dance, item, walk or stand branches.
 * Attacks and item swings start a clip and apply their effect from the clip's animation event;
 * that handler clears itself so it runs once.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Npc;
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.RayCaster;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Touch;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Weapons;


namespace Assets.Scripts.Char
{
    public class CharLogic : NpcBaseAi
    {
        /// <summary>
        /// Static fields, so the uppercase translated text that Init writes here is shared by every
        /// instance and becomes the input of any later Init.
        /// </summary>
        private static string pickUpBody = "pick up body";
        private static string activate = "activate";
        /// <summary>
        /// NpcInteractionsUpdate offers a body for pickup only when the distance between raycast
        /// positions is below this value.
        /// </summary>
        public const int PICK_UP_BODY_RANGE = 15;
        /// <summary>
        /// Divided by 10 with integer division in SearchUObjectInRange, so 100 gives a radius of 10
        /// units inside which an object is usable without a clear raycast.
        /// </summary>
        private int _uObjectUsabilityRadius = 100;
                     
        /// <summary>
        /// Fetched or added in Init and used by MovementManagement for the actual move; Destruct
        /// sets it back to null.
        /// </summary>
        private CharacterController _pers;
                
        /// <summary>
        /// Set only after Init finds a clip; UpdateControll does nothing while this is false.
        /// </summary>
        private bool _isInit;        
                
        /// <summary>
        /// Refreshed from CharController by StateUpdate on each control pass; StateUpdate always
        /// sets _aiming to false.
        /// </summary>
        private bool _dance, _attack, _aiming,_sprint;

        private bool _walk, _use, _pickBody, _useItem, _useTable,_useLight;
                
        /// <summary>
        /// Raw axis values copied by MovementManagement before each move.
        /// </summary>
        private  float _hor, _vert;
               
        /// <summary>
        /// Number of consecutive dance passes ProcessDance needs before it summons a watcher.
        /// </summary>
        public const int MASSACRE_TIMEOUT = 100;

        /// <summary>
        /// Counts ProcessDance calls; reset when dance input is released and when a watcher is
        /// summoned.
        /// </summary>
        private int _danceTimerCnt = 0;

        /// <summary>
        /// Cleared at the start of every NpcInteractionsUpdate and set to the first NPC in list
        /// order that qualifies for pickup.
        /// </summary>
        private Npc.NpcBase bodyToPick = null;

        private Controllers.Touch.TouchController _touch;

        private Npc.NpcBase spotedBody;

        /// <summary>
        /// Between MovementManagement calls this holds the clip's last position; within a call it
        /// briefly holds the displacement since then.
        /// </summary>
        private Vector3 _deltaTranslate = Vector3.zero;

        /// <summary>
        /// UpdateCameraPosition clamps the camera centre to X in [214, 427] and Y in [120, 240]
        /// using these four bounds.
        /// </summary>
        public float minCameraPositionX = 214;

        public float maxCameraPositionX = 427;

        public float minCameraPositionY = 120;    

        public float maxCameraPositionY = 240;

        /// <summary>
        /// Looked up by object name on the first UpdateCameraPosition call if it was not assigned.
        /// </summary>
        public tk2dCamera camera;
               
        public override void Init(Npc.NpcBase npc)
        {
            base.Init(npc);
            // Without a clip, Init returns before _isInit is set and before any frame callbacks
            // are registered, so the character never takes input.
            if (Npc.GetNpcCompsData().Clip == null) return;
            Npc.ParamsData.IsCharController = true;
            _pers = Npc.GetNpcCompsData().Clip.GetComponent<CharacterController>();
            // Reuses an existing CharacterController on the clip and adds one only when none is
            // present.
            if (_pers == null) _pers = Npc.GetNpcCompsData().Clip.AddComponent<CharacterController>();
            Npc.SetHighLight(true);
            _isInit = true;
            Npc = npc;
            CharController.Init();                       
            _touch = new Controllers.Touch.TouchController(this);
            // Replaces the static keys with their translated, uppercased text.
            pickUpBody = Lang.Transl(pickUpBody).ToUpper();
            activate = Lang.Transl(activate).ToUpper();
            CharController.keyPressSequence = string.Empty;
            // The scans that set the range and pickup flags are registered ahead of
            // UpdateControll, which consumes those flags through the use and pick methods.
            FrameCreator.AddNormal(NpcInteractionsUpdate, 0.3f, false);
            FrameCreator.AddNormal(SearchUObjectInRange, 0.3f, false);
            FrameCreator.AddNormal(_touch.TouchUpdate, 0, false);
            FrameCreator.AddNormal(UpdateControll);
            FrameCreator.AddNormal(CharController.UpdateCode);            
        }
                
        /// <summary>
        /// Clears IsPlayerInRange on every object and hides the touch menu, then marks the usable
        /// objects near the character. When the character lacks CanUseUObject the method stops
        /// right after the reset, so nothing stays marked.
        /// </summary>
        public void SearchUObjectInRange()
        {
            UObjectsController.ResetPlayerInRangeForAll();
            if (TouchGuiController.IsInited)
                TouchGuiController.HideUObjectMenu();
            if (!Npc.CompareToStatus(NpcStatusDataController.StatusE.CanUseUObject)) return;
            var reyCastPosition = Npc.GetReyCastPosition();
            // Collects colliders on layer mask 256 within SearchUseObjectRadius around the
            // character's raycast position.
            var pnt = Physics.OverlapSphere(reyCastPosition, Npc.ParamsData.SearchUseObjectRadius, 256);
            UObjectBase uObjInRange = null;
            var lightCount = 0;
            var tableCount = 0;
            for (int i = 0; i < pnt.Length; i++)
            {                
               var uObject = UObjectsController.GetUObjFromObject(pnt[i].gameObject);
                if (uObject == null) continue;
                // Vector2.Distance ignores z, so only the planar separation is compared with the
                // 10-unit radius.
                var lessThenDist = Vector2.Distance(uObject.GetReyCastPosition(), Npc.GetReyCastPosition()) < _uObjectUsabilityRadius/10;
                var raycast = RaycastHelper.RaycastPingOneObject(reyCastPosition, uObject.GetReyCastPosition(), pnt[i].transform, 2304);
                // An object qualifies if it can be used and is within 10 units, or the raycast
                // reaches it, or it is being dragged.
                if ((uObject.CanBeUsed() && (lessThenDist || raycast || uObject.IsDragged)))
                {
                    uObjInRange = uObject;
                    if (TouchGuiController.TouchControll)
                        TouchGuiController.ShowUObjectMenu(uObjInRange);
                }
                
                if (uObjInRange != null)
                {
                    // Returns from the whole scan: when the character cannot use traps, the first
                    // non-door candidate ends the search, and objects later in the overlap array
                    // are never marked.
                    if (!Npc.StatusData.CanUseTraps && !uObjInRange.CompareToStatus(UObjectsController.UObjStatus.door))
                        return;
                    // At most one light and one table are marked per scan. The slot is taken
                    // before the drag check below, so a light skipped there still uses it up.
                    if (uObjInRange.aiType == UObjectBase.ObjectAiTypeE.Light)
                    {
                        if (lightCount < 1)
                            lightCount++;
                        else
                            continue;
                    }
                    if (uObjInRange.aiType == UObjectBase.ObjectAiTypeE.Table)
                    {
                        if (tableCount < 1)
                            tableCount++;
                        else
                            continue;
                    }
                    // While the character drags an object, only the dragged object itself can be
                    // marked.
                    if (!uObjInRange.IsDragged && Npc.StatusData.IsDragObject)
                        continue;
                    uObjInRange.IsPlayerInRange = true;
                }
            }
        }
                
        /// <summary>
        /// Picks up the body NpcController offers, if the character may pick bodies. With no body
        /// on offer it tries kill-and-hide objects in range, and if none is used it lays down any
        /// carried body and hides the body traps.
        /// </summary>
        public void PickBodyInRange()
        {
            if (!Npc.CompareToStatus(NpcStatusDataController.StatusE.CanUseUObject)) return;
            var body = NpcController.GetBodytoPick();            
            if (body != null)
            {
                if (Npc.CompareToStatus(NpcStatusDataController.StatusE.PlayerCanPickBody))
                {
                    PickBodyActByPlayer(body);
                }
            }
            else
            {
                var uObjHas = UseKillAndHideBodyInRange();
                if (uObjHas == 0)
                {
                    LieDownBodyAndRestoreSpeed(null);
                    UObjectsController.ShowHideBodyTraps(false);
                }
            }
        }
                
        /// <summary>
        /// Returns how many objects UObjectsController used, or 0 when the character lacks
        /// CanUseUObject; when nothing was used the body traps are hidden. UseInRangeWithAi and
        /// UseKillAndHideBodyInRange follow the same pattern with a narrower selection.
        /// </summary>
        public int UseInRange()
        {
            if (!Npc.CompareToStatus(NpcStatusDataController.StatusE.CanUseUObject)) return 0;
            var uObjHas = UObjectsController.UseAllInRange();
            if (uObjHas == 0)
            {
                UObjectsController.ShowHideBodyTraps(false);
            }
            return uObjHas;
        }

        /// <summary>
        /// Restricts use to objects of the given AI type; in workshop play mode the separate light
        /// and table inputs call it.
        /// </summary>
        public int UseInRangeWithAi(UObjectBase.ObjectAiTypeE aiType)
        {
            if (!Npc.CompareToStatus(NpcStatusDataController.StatusE.CanUseUObject)) return 0;
            var uObjHas = UObjectsController.UseInRangeWithAiType(aiType);
            if (uObjHas == 0)
            {
                UObjectsController.ShowHideBodyTraps(false);
            }
            return uObjHas;
        }
                
        /// <summary>
        /// Used by PickBodyInRange when no body is available to pick up.
        /// </summary>
        public int UseKillAndHideBodyInRange()
        {
            if (!Npc.CompareToStatus(NpcStatusDataController.StatusE.CanUseUObject)) return 0;
            var uObjHas = UObjectsController.UseAllKillAndHideBodyInRange();
            if (uObjHas == 0)
            {
                UObjectsController.ShowHideBodyTraps(false);
            }            
            return uObjHas;
        }
        
        /// <summary>
        /// Runs every frame. The win star is switched off unless the game is won, and the dance
        /// branch switches it back on.
        /// </summary>
        private void UpdateControll()
        {
            if (!GameController.Instance.IsWinGame)
                Npc.ActivateWinStar(false);
            Npc.StatusData.IsSprinting = false;
            bool charWalking = false;
            // An early return also clears IgnoreControllCheck, so setting that flag skips exactly
            // one control pass. IsSprinting was already reset above, so sprint stays off while
            // control is blocked (dead, paused, stunned, exhausted, lost game, and while a body is
            // picked up or laid down, whose clip must run to its event and end).
            if (!_isInit || Npc == null || Npc.GetNpcCompsData().AnimatorComp == null || Npc.StatusData.IsDead || GameController.Instance.Paused || GameController.Instance.IgnoreControllCheck || GameController.Instance.IsLoosedGame || Npc.StatusData.IsStuned || Npc.StatusData.IsExhausted || Npc.GetNpcCompsData().AnimatorComp.IsPlaying(NpcBase.AnimationTypeE.PickSomebody.ToString()))
            {
                GameController.Instance.IgnoreControllCheck = false;
                if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Woodman)
                    Npc.StartSawFlaresEmmiter(false);
                return;
            }

            // The sprint and walk flags read here were written by StateUpdate on the previous
            // pass, because StateUpdate runs only further down.
            Npc.StatusData.IsSprinting = _sprint;

            // Standing gives full sprint recovery and walking without sprint gives slow recovery;
            // while sprinting neither is added, and the walk branch adds SprintRun instead.
            if (!_walk)
                StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.SprintRecover);
            else if (!_sprint)
                StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.SprintSlowRecover);            
            StateUpdate();
            // Only one branch runs, in priority order: attack, aiming, dance (only without a
            // carried body), item use, walk, and stand as the fallback.
            if (_attack)
            {
            }
            else if (_aiming)
            {
                StandAction();                
                UObjectsController.ShowAllTypeSign();
            }
            else if (_dance && Npc.StatusData.CarriedBody == null)
            {
                ProcessDance();                
                Npc.ActivateWinStar(true);
            }
            else if (_useItem)
                UseInventoryItem();            
            else if (_walk)
            {
                if (_sprint)
                    StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.SprintRun);
                charWalking = true;
                Npc.SetHighLight(false);
                // Massacre mode walks with Walk2 and otherwise with Walk; the saw flares at the
                // end of this method react only to the Walk clip.
                if(Npc.StatusData.IsMassacreMode)
                    Npc.LaunchAnimation(NpcBase.AnimationTypeE.Walk2);
                else
                    Npc.LaunchAnimation(NpcBase.AnimationTypeE.Walk);
                MovementManagement();                                
                if (Npc.StatusData.CarriedBody != null)
                    Npc.StatusData.CarriedBody.LaunchAnimation(NpcBase.AnimationTypeE.PickedLoop);
            }
            else
            {                
                StandAction();
            }
            // In workshop play mode the generic use input is ignored and separate light and table
            // inputs are used instead.
            if (!GameController.Instance.IsWorkshopPlayMode)
            {
                if (_use)
                {
                    UseInRange();
                    Npc.SetHighLight(false);
                }
            }
            else
            {
                if (_useLight)
                {
                    UseInRangeWithAi(UObjectBase.ObjectAiTypeE.Light);
                    Npc.SetHighLight(false);
                }
                if (_useTable)
                {
                    UseInRangeWithAi(UObjectBase.ObjectAiTypeE.Table);
                    Npc.SetHighLight(false);
                }
            }
            if (_pickBody)
                PickBodyInRange();
            // The carried body's PickedLoop clip is stopped whenever the character is not walking,
            // so it only plays while moving.
            if (!charWalking && Npc.StatusData.CarriedBody!=null)
                Npc.StatusData.CarriedBody.GetNpcCompsData().AnimatorComp.Stop();
            // Flares run only for a Woodman whose current clip is named Walk; for example, in
            // massacre mode the clip is Walk2 and the flares stay off.
            Npc.StartSawFlaresEmmiter(Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Woodman && Npc.GetNpcCompsData().AnimatorComp.CurrentClip != null && Npc.GetNpcCompsData().AnimatorComp.CurrentClip.name == NpcBase.AnimationTypeE.Walk.ToString());
        }

        /// <summary>
        /// Does nothing while any attack clip or LowKick is still playing. A victim that can be
        /// stunned gets a LowKick; any other victim gets the regular attack.
        /// </summary>
        private void GirlAttackAction()
        {
            if (Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack") || Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack2") || Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack3") || Npc.GetNpcCompsData().AnimatorComp.IsPlaying("LowKick"))
                return;
            var victim = DamageController.AvailableVictim(Npc.CurrWeapon, Npc.GetReyCastPosition(), Npc);
            if (!NpcStatusDataController.CompareToStatus(victim, NpcStatusDataController.StatusE.CanBeStunned))
            {
                RegularAttackAction();                
            }
            else
            {
                Npc.LaunchAnimation(NpcBase.AnimationTypeE.LowKick);
                // On the clip's event the victim's suspicion is raised by 35 and the weapon is
                // briefly swapped for a GirlStunAttack so that AttackAction deals stun damage. The
                // original weapon is restored afterwards, and both animator callbacks are cleared
                // so the handler fires once.
                Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c)
                {
                    var tmp = Npc.CurrWeapon;
                    NpcController.ChangeSuspicionVal(victim, 35);
                    Npc.CurrWeapon = new Weapons.Weapon(Weapon.WeaponTypeE.GirlStunAttack);
                    AttackAction();
                    Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
                    Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
                    Npc.CurrWeapon = tmp;
                };
                Npc.SetHighLight(false);
            }
        }

        private void RegularAttackAction()
        {
            if (Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack") || Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack2") || 
                Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack3") || Npc.GetNpcCompsData().AnimatorComp.IsPlaying("LowKick"))
                return;
            var attackAnim = NpcBase.AnimationTypeE.Attack.ToString();
            // Random.Range with integer bounds returns 0 or 1, so a Woodman uses Attack3 on about
            // half of its attacks.
            if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Woodman && UnityEngine.Random.Range(0, 2) > 0)
                attackAnim = NpcBase.AnimationTypeE.Attack3.ToString();
            var animationE = (NpcBase.AnimationTypeE)Enum.Parse(typeof(NpcBase.AnimationTypeE), attackAnim);
            Npc.LaunchAnimation(animationE);
            Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c)
            {
                AttackAction();
                Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
                Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
            };
            Npc.SetHighLight(false);
        }        

        /// <summary>
        /// Applies the weapon's damage at the character's raycast position and then sets off a
        /// reaction based on LastVictim: a cop is pointed at the player, and a live special NPC
        /// that is not a bodyguard and not stunned becomes an aggressive witness targeting this
        /// character.
        /// </summary>
        private void AttackAction()
        {
            DamageController.PlayDamageInPosition(Npc.GetReyCastPosition(), Npc.CurrWeapon, Npc);
            if (Npc.CurrWeapon.LastVictim != null)
            {
                if (Npc.CurrWeapon.LastVictim.StatusData.IsCop)
                {
                    NpcController.Instance.ChangeCopCurrTarget(NpcController.GetPlayer());
                }
                else if (Npc.CurrWeapon.LastVictim.StatusData.IsSpecial && !Npc.CurrWeapon.LastVictim.StatusData.IsDead && !Npc.CurrWeapon.LastVictim.StatusData.IsBodyguard && !Npc.CurrWeapon.LastVictim.StatusData.IsStuned)
                {
                    BehaviourController.LoadAndRunTree(Npc.CurrWeapon.LastVictim.BaseAiComp,BehaviourController.TreeBehE.AggressiveWitness);
                    var targ = new List<NpcBaseAi>();
                    targ.Add(Npc.BaseAiComp);
                    Npc.CurrWeapon.LastVictim.BaseAiComp.BehaviourTree.SetVariableValue("Target", targ);
                }
                else
                {
                    if (Npc.CurrWeapon.WeaponType == Weapon.WeaponTypeE.HibernationAttack)
                    {
                        var allnpc = NpcController.GetNpcList();
                        // A hibernation attack alerts every ordinary, idle NPC (not arrested,
                        // asleep, stunned, calling cops, alerted, static, dead, special or
                        // carrying someone) within 50 units of the character.
                        var fnpc = allnpc.Where(npc =>
                        {
                            return !npc.StatusData.IsArrested && !npc.StatusData.IsDrunkSleep
                            && !npc.StatusData.IsStuned && !npc.StatusData.IsCallingCops
                            && !npc.StatusData.IsPlayer && !npc.StatusData.IsAlerted
                            && !npc.StatusData.IsStatic && !npc.StatusData.IsDead
                            && !npc.StatusData.IsSpecial && npc.StatusData.CarryingNpc == null;
                        }).ToList();
                        fnpc.RemoveAll(npc => Vector3.Distance(npc.GetNpcCompsData().Clip.transform.position, Npc.GetNpcCompsData().Clip.transform.position) > 50);
                        fnpc.ForEach(npc => {
                            npc.BaseAiComp.ReactionOnKiller(Npc);
                        });
                    }
                    else if (Npc.CurrWeapon.KilledCount > 0)
                    {
                        // Fires the kill trigger only when the weapon reports at least one kill.
                        TriggerController.Instance.ProcessTriggerListener("kill",String.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// CheckHideNinja runs first; a ninja beside a wall keeps the Special clip it launched and
        /// does not switch to Stand.
        /// </summary>
        private void StandAction()
        {
            CheckHideNinja();
            if (Npc.StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Ninja))
            {
                if (!Npc.StatusData.NearWall)
                {
                    var actionTid = NpcBase.AnimationTypeE.Stand;
                    Npc.LaunchAnimation(actionTid);
                }
            }
            else if (Npc.StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Woodman) && Npc.StatusData.IsMassacreMode)
            {
                Npc.LaunchAnimation(NpcBase.AnimationTypeE.Stand2);
            }
            else
            {
                Npc.LaunchAnimation(NpcBase.AnimationTypeE.Stand);
            }
        }

        /// <summary>
        /// Increments the counter on every call, and from the 100th call onward looks for the
        /// closest summonable NPC within 80 units whose current clip is Stand or Talk. The counter
        /// resets only when one is found, so after 100 passes the search repeats on each pass until
        /// it succeeds or dancing stops.
        /// </summary>
        private void ProcessDance()
        {
            Npc.LaunchAnimation(NpcBase.AnimationTypeE.Dance);
            Npc.SetHighLight(false);
            _danceTimerCnt++;
            var dist = float.PositiveInfinity;
            Npc.NpcBase npcToTalk = null;
            if (_danceTimerCnt >= MASSACRE_TIMEOUT)
            {                                
                var foundNpcList = NpcController.GetNearbyNpcList(Npc, 80, NpcStatusDataController.StatusE.CanBeSummonedByDance, true, true, 512);
                foreach (var variable in foundNpcList)
                {
                    if(variable.GetNpcCompsData().AnimatorComp.CurrentClip !=null)
                        if (variable.GetNpcCompsData().AnimatorComp.CurrentClip.name == NpcBase.AnimationTypeE.Stand.ToString() ||
                        variable.GetNpcCompsData().AnimatorComp.CurrentClip.name == NpcBase.AnimationTypeE.Talk.ToString())
                        {
                            float currDist = Vector2.Distance(variable.GetReyCastPosition(), Npc.GetReyCastPosition());
                            if (currDist < dist)
                            {
                                dist = currDist;
                                npcToTalk = variable;
                            }
                        }
                }
                if (npcToTalk != null)
                {
                    _danceTimerCnt =0;
                    // Starts the dance-watcher behaviour on that NPC and passes its updated watch
                    // count to the tree as SpotCnt; CanReactToDance is cleared so it is not chosen
                    // again.
                    BehaviourController.LoadAndRunTree(npcToTalk.BaseAiComp, BehaviourController.TreeBehE.DanceWatcherBeh);
                    NpcParamsData.IncreaseDanceWatchCnt(npcToTalk);
                    npcToTalk.StatusData.CanReactToDance = false;
                    npcToTalk.BaseAiComp.BehaviourTree.SetVariableValue("SpotCnt", npcToTalk.ParamsData.GetDanceWatchCnt());
                }
            }
        }

        /// <summary>
        /// Copies this frame's input into the private flags. Sprint input is ignored in massacre
        /// mode.
        /// </summary>
        private void StateUpdate()
        {
            if (Npc == null ||Npc.GetNpcCompsData().AnimatorComp == null)
                return;
            bool inputAttack = CharController.Attack;
            bool inputSprint = CharController.Sprint && !Npc.StatusData.IsMassacreMode;
            bool inputDance = CharController.Dance;
            bool inputUse = CharController.Use;
            bool inputPickBody = CharController.PickBody;
            bool inputUseItem = CharController.UseItem;
            bool inputWalk = CharController.Walk;
            bool inputUseLight = CharController.UseLight;
            bool inputUseTable = CharController.UseTable;
            _attack = inputAttack;
            _aiming = false;
            _sprint = inputSprint;
            _dance = inputDance;
            _useLight = inputUseLight;
            _useTable = inputUseTable;
            if (!_dance)
                _danceTimerCnt = 0;
            _use = inputUse;
            _pickBody = inputPickBody;
            _useItem = inputUseItem;
            _walk = inputWalk;
            // With no walk input, the last force is set to a unit vector in the facing direction:
            // (-1, 0) when flipped and (1, 0) otherwise.
            if (!_walk)
            {
                if (Npc.StatusData.IsFlipped)
                    Npc.ParamsData.SetLastForce(new Vector2(-1f, 0f));
                else
                    Npc.ParamsData.SetLastForce(new Vector2(1f, 0f));
            }
        }

        private void MovementManagement()
        {            
            // The distance for this frame is walk speed times deltaTime, whatever the stick
            // deflection.
            float movement = Npc.ParamsData.GetSpeedByTid(NpcParamsData.SpeedE.Walk) * Time.deltaTime;
            _hor = CharController.Hor;
            _vert = CharController.Vert;            
            if (CharController.Walk)
            {
                // A zero horizontal input keeps the current facing.
                if (_hor > 0)
                    Npc.Flipped(false);
                else if (_hor < 0)
                    Npc.Flipped(true);    
                Npc.ParamsData.SetLastForce(new Vector2(_hor, _vert));
                _deltaTranslate = Npc.GetNpcCompsData().Clip.transform.position - _deltaTranslate;
                // The clip's frame rate follows the distance moved since the previous call: a move
                // of 0.4 gives 8 fps, while 0.1 gives 2, which is clamped up to 5. On the first
                // call the stored value is still zero, so the full position is used and the rate
                // clamps to 10.
                Npc.GetNpcCompsData().AnimatorComp.ClipFps = Mathf.Clamp(_deltaTranslate.magnitude * 20f, 5f, 10f);
                _deltaTranslate = Npc.GetNpcCompsData().Clip.transform.position;
                var test = new Vector3(_hor, _vert, 0);
                // Input shorter than 0.2 is a dead zone. Above it the direction is normalized, so
                // a diagonal is no faster than a straight move.
                if (test.magnitude >= 0.2f)
                    _pers.Move(new Vector3(_hor, _vert, 0).normalized * movement);
            }
        }
        
        /// <summary>
        /// Resets the range, target, witness, pickup and suspicion flags and the face colour on
        /// every NPC, then sets them again for NPCs that are within 10 units or reached by a
        /// raycast with mask 6656.
        /// </summary>
        public void NpcInteractionsUpdate()
        {
            Npc.NpcBase targetNpc = null;
            bodyToPick = null;
            foreach (var npc in NpcController.GetNpcList())
            {
                if (npc == null)
                {
                    Debug.Log("npc null");
                    continue;
                }
                npc.StatusData.PlayerInRange = false;
                npc.StatusData.IsWitnessSign = false;
                npc.StatusData.IsTarget = false;
                npc.StatusData.ShowPickSign = false;
                npc.StatusData.ShowSuspSign = false;
                npc.Face.color = Color.white;
                var dist = Vector2.Distance(Npc.GetReyCastPosition(), npc.GetReyCastPosition());
                if (_aiming)
                {
                    if (npc.CompareToStatus(NpcStatusDataController.StatusE.CanShowSuspicion) && npc.StatusData.SuspVal > 0 && !npc.StatusData.IsDrunkSleep)
                    {
                        npc.StatusData.ShowSuspSign = true;
                    }
                }
                if (Npc != null && npc.GetNpcCompsData().Clip != null)
                    if (dist < 10 || RaycastHelper.RaycastPingOneObject(Npc.GetReyCastPosition(), npc.GetReyCastPosition(), npc.GetNpcCompsData().Clip.transform, 6656))
                    {
                        npc.StatusData.PlayerInRange = true;
                        // Only the first reachable, killable NPC in list order becomes the target,
                        // and only while aiming.
                        if (_aiming && targetNpc == null)
                        {
                            if (DamageController.CanReachNpc(Npc, npc))
                            {
                                if (npc.CompareToStatus(NpcStatusDataController.StatusE.CanBeKilled))
                                {
                                    targetNpc = npc;
                                    targetNpc.StatusData.IsTarget = true;
                                }
                            }
                        }
                        // Woodman characters never get a pickup offer. Among the others, the first
                        // qualifying NPC in list order within 15 units is offered, not necessarily
                        // the closest one.
                        if (Npc.StatusData.PlayerType != NpcStatusData.PlayerTypeE.Woodman && npc.CompareToStatus(NpcStatusDataController.StatusE.CanBePickedByPlayer) && Npc.CompareToStatus(NpcStatusDataController.StatusE.PlayerCanPickBody) && dist < PICK_UP_BODY_RANGE && bodyToPick == null)
                        {
                            npc.StatusData.ShowPickSign = true;
                            npc.Face.color = Color.green;
                            bodyToPick = npc;
                        }
                        if (_aiming && npc.CompareToStatus(NpcStatusDataController.StatusE.CanSeeOtherNpc))
                        {
                            // While aiming, an NPC that can see others shows the witness sign if
                            // the character is inside that NPC's spot-killer radius.
                            if (dist < npc.ParamsData.GetSpotKillerRadius())
                            {
                                npc.StatusData.IsWitnessSign = true;
                            }
                        }
                    }
            }
        }
        
        /// <summary>
        /// With a baton or sword, the weapon item is used from the BatonAttack clip's event, and a
        /// new swing starts only once the previous one has finished. Without either item, the
        /// weapon and user items are used at once and _useItem is cleared.
        /// </summary>
        public void UseInventoryItem()
        {
            if (Npc.GetInventory().AvailableItem(Item.ItemTemplate.ItemTidE.Baton) || Npc.GetInventory().AvailableItem(Item.ItemTemplate.ItemTidE.Sword))
            {
                if (!Npc.GetNpcCompsData().AnimatorComp.IsPlaying(NpcBase.AnimationTypeE.BatonAttack.ToString()))
                {
                    Npc.LaunchAnimation(NpcBase.AnimationTypeE.BatonAttack);
                    Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c)
                    {
                        Npc.GetInventory().UseWeaponItem();
                        Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
                        Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
                    };
                    Npc.SetHighLight(false);
                }
            }
            else
            {
                Npc.GetInventory().UseWeaponItem();
                Npc.GetInventory().UseUserItem();
                _useItem = false;
            }
            
        }

        /// <summary>
        /// Unregisters the five callbacks that Init added, then runs the base teardown and drops
        /// the controller reference.
        /// </summary>
        public override void Destruct()
        {
            FrameCreator.RemoveNormal(UpdateControll);
            FrameCreator.RemoveNormal(_touch.TouchUpdate);
            FrameCreator.RemoveNormal(NpcInteractionsUpdate);
            FrameCreator.RemoveNormal(SearchUObjectInRange);            
            FrameCreator.RemoveNormal(CharController.UpdateCode);            
            base.Destruct();
            _pers = null;
        }

        private void KillAll()
        {
            
        }

        private void PrintAlive()
        {            
        }

        /// <summary>
        /// Applies to ninjas only: NearWall is cleared and then set again when any collider in
        /// layer mask 3072 lies within 10 units. In that case the character becomes invisible, an
        /// existing Invisible effect has its duration refreshed instead of being added again, and
        /// the Special clip starts.
        /// </summary>
        private void CheckHideNinja()
        {
            if (!Npc.StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Ninja)) return;
            Npc.StatusData.NearWall = false;
            var pnt = Physics.OverlapSphere(Npc.GetNpcCompsData().Clip.transform.position, 10, 3072);
            if (pnt.Length > 0)
            {
                Npc.StatusData.NearWall = true;
                Npc.StatusData.Invisible = true;
                StatusEffectData effectDamage = StatusEffectController.GetInList(Npc, StatusEffectData.EffectTidE.Invisible);
                if (effectDamage != null)
                    effectDamage.RefreshDuration();
                else
                    StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.Invisible);
                Npc.LaunchAnimation(NpcBase.AnimationTypeE.Special);
            }
        }

        /// <summary>
        /// Applies to Woodman characters only. The StartEngine clip plays with smoke on, and when
        /// it completes the MassacreMode and SawTouch effects are added, the smoke stops and both
        /// animator callbacks are cleared.
        /// </summary>
        public void EnableMassacreMode()
        {

            if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Woodman)
            {
                Npc.LaunchAnimation(NpcBase.AnimationTypeE.StartEngine);
                Npc.StartSawSmokeEmmiter(true);
                Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
                {
                    StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.MassacreMode);
                    StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.SawTouch);
                    Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
                    Npc.StartSawSmokeEmmiter(false);
                    Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
                };
            }
        }

        /// <summary>
        /// Places the camera at the character's position clamped to the bounds, for example (500,
        /// 100) becomes (427, 120), with z at -10 and the zoom set to 1.5 on every call.
        /// </summary>
        public void UpdateCameraPosition()
        {
            var position = Npc.GetNpcCompsData().Clip.transform.position;
            if (camera == null)
                camera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
            var xPosition = position.x;
            var yPosition = position.y;

            if (xPosition < minCameraPositionX)
                xPosition = minCameraPositionX;
            if (xPosition > maxCameraPositionX)
                xPosition = maxCameraPositionX;
            if (yPosition < minCameraPositionY)
                yPosition = minCameraPositionY;
            if (yPosition > maxCameraPositionY)
                yPosition = maxCameraPositionY;
            camera.ZoomFactor = 1.5f;
            camera.transform.position = new Vector3(xPosition, yPosition, -10);
        }

    }
}
