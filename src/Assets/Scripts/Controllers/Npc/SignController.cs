/*
 * Drives one NPC's overhead signs. Init builds the sign objects under the NPC's sign anchor: an
 * upper slot loaded from resources, a lower slot cloned from it, a float pool and a censored
 * marker. Each DrawSigns call does work only when StatusData.NeedUpdate is set. It then rebuilds
 * the sign list from the status flags and clears the one-shot event flags. It also places the
 * lowest-priority upper and lower signs into their slots and plays every float-pool sign through
 * the pool. Init must run before DrawSigns or ShowSignCensored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class SignController
    {
        private NpcBase _npc;
        /// <summary>
        /// Upper and lower slots share the same child layout, because the lower clip is
        /// instantiated from the upper one in Init.
        /// </summary>
        private SignContainer _signUpperContainer = new SignContainer();
        private SignContainer _signLowerContainer = new SignContainer();
        /// <summary>
        /// Rebuilt from scratch on each redraw, so it holds only the signs of the latest update.
        /// </summary>
        private List<SignBase> _signsList = new List<SignBase>();
        public SignPoolController PoolableContainer = new SignPoolController();
        private GameObject _signCensored;
        private float _lastTimeChangedCache = -1f;
        private Vector2 _defaultUpperSignPos = Vector2.zero;
        private Vector2 _defaultLowerSignPos = new Vector2(0, -10);
        /// <summary>
        /// Static, so every controller shares one object; the first Init creates it.
        /// </summary>
        public static GameObject SignGlobalContainer;

        public void Init(NpcBase npc)
        {
            _npc = npc;
            //Signs init
            GameObject signTempContainer = GOManager.LoadFromResources("Stuff/NpcSignContainer");
            // The template is deactivated before it is cloned below, so the lower clone also
            // starts inactive until a sign is assigned.
            signTempContainer.gameObject.SetActive(false);
            signTempContainer.gameObject.name = "UpperSign";
            GOManager.SetParent(_npc.GetNpcCompsData().SignAncor, signTempContainer.gameObject, true);
            GOManager.SetZ(signTempContainer.gameObject, -2f, true);
            // Must run before the Instantiate below, which clones _signUpperContainer.Clip and
            // would have nothing to clone before Init sets it.
            _signUpperContainer.Init(signTempContainer);

            GameObject signTempLower = GOManager.Instantiate(_signUpperContainer.Clip);
            signTempLower.gameObject.name = "LowerSign";
            GOManager.SetParent(_npc.GetNpcCompsData().SignAncor, signTempLower.gameObject, true);
            GOManager.SetZ(signTempLower.gameObject, -5f, true);

            GameObject signTempFloat = GOManager.LoadFromResources("Stuff/FloatSignPool");
            signTempFloat.gameObject.name = "FloatSignPool";
            GOManager.SetParent(_npc.GetNpcCompsData().SignAncor, signTempFloat.gameObject, true);
            GOManager.SetZ(signTempFloat.gameObject, -5f, true);
            PoolableContainer.Init(signTempFloat);

            _signCensored = GOManager.LoadFromResources("Stuff/SignCensored");
            _signCensored.gameObject.name = "SignCensored";
            GOManager.SetParent(_npc.GetNpcCompsData().SignAncor, _signCensored.gameObject, true);
            GOManager.SetZ(_signCensored.gameObject, -1f, true);
            GOManager.SetY(_signCensored.gameObject, -21, true);

            if (SignGlobalContainer == null)
            {
                SignGlobalContainer = new GameObject("SignGlobalContainer");
            }

            // The censored marker starts hidden; callers show it through ShowSignCensored.
            ShowSignCensored(false);

            _signLowerContainer.Init(signTempLower);
        }

        public void ShowSignCensored(bool show)
        {
            _signCensored.gameObject.SetActive(show);
        }

        /// <summary>
        /// Fills _signsList from the NPC status. The one-shot flags Like, Dislike, Cash, Hunger and
        /// IsFun are cleared after they are read, so each event shows once. Persistent flags are
        /// not cleared and add their sign again on every redraw.
        /// </summary>
        private void UpdateSignsList()
        {
            _signsList.Clear();

            if (_npc.StatusData.LikeEvent)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.LikeSign));
                _npc.StatusData.LikeEvent = false;
            }

            if (_npc.StatusData.DislikeEvent)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.DislikeSign));
                _npc.StatusData.DislikeEvent = false;
            }

            if (_npc.StatusData.CashEvent)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.CashSign));
                _npc.StatusData.CashEvent = false;
            }

            // Hunger is consumed here but adds no sign.
            if (_npc.StatusData.HungerEvent)
            {
                _npc.StatusData.HungerEvent = false;
            }

            if (_npc.StatusData.IsFun)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.FunStar));
                _npc.StatusData.IsFun = false;
            }

            if (_npc.StatusData.IsLovlely)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Lovlely));
            }

            if (_npc.StatusData.IsDrived)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Drived));
            }

            if (_npc.StatusData.IsHighlighted)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Highlighted));
            }

            if (_npc.StatusData.IsTarget)
            {
                // Target adds two signs: the red target marker in the lower slot and a button-hint
                // sign. The hint's type comes from the input sign controller and competes for the
                // upper slot.
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Target));
                _signsList.Add(SignBase.GetSignByTid(InputButton.InputButtonSignController.Instance.GetSupplyTableButtonSign()));
            }

            if (_npc.StatusData.ShowPickSign)
            {
                _signsList.Add(SignBase.GetSignByTid(InputButton.InputButtonSignController.Instance.GetActivateLightButtonSign()));
            }

            if (_npc.StatusData.UnderSurveillance)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Question));
            }

            if (_npc.StatusData.InLove && !_npc.StatusData.IsDead)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.InLove));
            }

            if (_npc.StatusData.IsAlerted)
            {
                _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.Terrifying));
            }

            // CurrentGrade matches at most one branch, so at most one grade sign is added.
            if (_npc.StatusData.ShowGrade)
            {
                if (_npc.ParamsData.CurrentGrade == PeopleGradeE.Common)
                {
                    _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.GradeCommon));
                }

                if (_npc.ParamsData.CurrentGrade == PeopleGradeE.Blue)
                {
                    _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.GradeBlue));
                }

                if (_npc.ParamsData.CurrentGrade == PeopleGradeE.Yellow)
                {
                    _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.GradeYellow));
                }

                if (_npc.ParamsData.CurrentGrade == PeopleGradeE.Red)
                {
                    _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.GradeRed));
                }

                if (_npc.ParamsData.CurrentGrade == PeopleGradeE.Velvet)
                {
                    _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.GradeVelvet));
                }
            }

            if (_npc.StatusData.IsShow)
            {
                int personId = NpcController.GetPersonId(_npc);
                var personBaseData = PartyData.GetPersonData(personId);
                // An icon string not listed here adds no sign, but the person spot below is still
                // activated.
                switch (personBaseData.icon)
                {
                    case "Lightning":
                        _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.LightningSign));
                        break;
                    case "Car":
                        _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.CarSign));
                        break;
                    case "Guard":
                        _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.GuardSign));
                        break;
                    case "Masks":
                        _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.ShowSign));
                        break;
                    case "Food":
                        _signsList.Add(SignBase.GetSignByTid(SignBase.StateAnimationTypeE.FoodSign));
                        break;
                }

                _npc.GetNpcCompsData().NpcPersonSpot.SetActive(true);
            }
            else
            {
                _npc.GetNpcCompsData().NpcPersonSpot.SetActive(false);
            }

            // Mod signs are added last. On a priority tie, earlier signs win, because OrderBy is a
            // stable sort.
            UpdateModSigns();
        }

        /// <summary>
        /// Adds one mod icon for each entry set to true. The negative flag comes from a single
        /// status-wide check, so all mod icons share one background colour.
        /// </summary>
        private void UpdateModSigns()
        {
            foreach (var kvp in _npc.StatusData.GetStatusModDic())
            {
                if (kvp.Value)
                {
                    _signsList.Add(SignBase.GetSignByStatusMod(kvp.Key, _npc.StatusData.IsStatusModNegative()));
                }
            }
        }

        /// <summary>
        /// For the three bar types, sets the drawn width to one percent's width times the current
        /// value, with height fixed at 1; other types keep their dimensions.
        /// </summary>
        private void UpdateSignProgress(SignBase sign)
        {
            if (sign.Type == SignBase.StateAnimationTypeE.SuspensionBar)
            {
                sign.Dimensions = new Vector2(sign.DimensionsOnePercent.x * _npc.StatusData.SuspVal, 1f);
            }
            if (sign.Type == SignBase.StateAnimationTypeE.SprintBar)
            {
                sign.Dimensions = new Vector2(sign.DimensionsOnePercent.x * _npc.ParamsData.GetSprintCharge(), 1f);
            }
            if (sign.Type == SignBase.StateAnimationTypeE.Massacre)
            {
                sign.Dimensions = new Vector2(sign.DimensionsOnePercent.x * _npc.StatusData.MassacreTimeVal, 1f);
            }
        }

        /// <summary>
        /// Does nothing unless NeedUpdate is set, so status changes must raise that flag to be
        /// shown. Clearing it first lets a flag raised during this redraw be handled on the next
        /// call.
        /// </summary>
        public void DrawSigns()
        {
            if (!_npc.StatusData.NeedUpdate)
            {
                return;
            }

            _npc.StatusData.NeedUpdate = false;
            UpdateSignsList();

            // Float-pool signs are filtered out, and the lowest Priority among the rest takes the
            // upper slot; with no candidate this is null and the slot is hidden.
            SignBase sign = _signsList.Where(x => x.AliginPosType == SignBase.AliginPositionE.Upper &&
                                                  x.SignContainerType != SignBase.SignClipTypeE.FloatSignPool)
                .OrderBy(e => e.Priority).FirstOrDefault();

            this.SignParamsUpdate(_signUpperContainer, sign);
            sign = _signsList.Where(x => x.AliginPosType == SignBase.AliginPositionE.Lower &&
                                         x.SignContainerType != SignBase.SignClipTypeE.FloatSignPool)
                   .OrderBy(e => e.Priority).FirstOrDefault();
            this.SignParamsUpdate(_signLowerContainer, sign);

            // Every float-pool sign in the list is played, not only the lowest one.
            _signsList.Where(e => e.SignContainerType == SignBase.SignClipTypeE.FloatSignPool).ToList().ForEach(e =>
            {
                PoolableContainer.PlayEffect(e.Type);
            });
        }

        /// <summary>
        /// A null sign hides the slot. Otherwise the position is the slot's default plus the sign's
        /// offset, and the z value set in Init is kept.
        /// </summary>
        private void SignParamsUpdate(SignContainer signContainer, SignBase sign)
        {
            if (sign == null)
            {
                signContainer.Clip.SetActive(false);
                return;
            }

            signContainer.Clip.SetActive(true);
            Vector2 pos;
            if (sign.AliginPosType == SignBase.AliginPositionE.Lower)
            {
                pos = _defaultLowerSignPos + sign.PositionModification;
            }
            else
            {
                pos = _defaultUpperSignPos + sign.PositionModification;
            }
            signContainer.Clip.transform.localPosition = new Vector3(pos.x, pos.y, signContainer.Clip.transform.localPosition.z);
            // Progress must be updated before UpdateContainer, because sliced signs draw with the
            // Dimensions computed here.
            UpdateSignProgress(sign);
            signContainer.UpdateContainer(sign);
        }

        /// <summary>
        /// Releases references only and does not destroy the created objects. After this, DrawSigns
        /// and the other methods must not be called because _npc and the containers are null.
        /// </summary>
        public void Destruct()
        {
            _signsList.Clear();
            _signsList = null;
            _npc = null;
            _signUpperContainer = null;
            _signLowerContainer = null;
        }
    }
}
