/*
 * Grows a puddle and then escalates it through timed stages. Init scales Normal up from zero to a
 * random size, randomizes its alpha and registers any vertical TargetMono children with
 * TargetController. A timer of 60 calls ActiveMod, which shows the Shit mod icon and schedules
 * StartMod after 120. StartMod then makes Smell an active mod. Each stage clears the existing
 * timers before scheduling the next one.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPee : UObjectBase
    {
        private GameObject _signContainer;
        private int _id;
        private GameObject _verticalContainer;
        public bool _isCleanable = true;
        private List<TargetMono> _vertTargetsList = new List<TargetMono>();

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            // GetId returns the instance id of the Normal child, not of this component's own
            // GameObject.
            _id = Normal.gameObject.GetInstanceID();
            _modActiveNegative.Add(NpcStatusDataController.StatusModE.Smell); //will be active in anyway. need to clean
            // Starting from zero, the relative tween below ends exactly at randomScale; for
            // example, 0 + 0.8 gives 0.8 on every axis.
            Normal.transform.localScale = Vector3.zero;
            float randomScale = Random.Range(0.5f, 1f);
            float randomScaleDur = Random.Range(0.75f, 1.2f);
            tk2dBaseSprite _backgnd = Normal.GetComponent<tk2dBaseSprite>();
            // Keeps the sprite's RGB and replaces only alpha, with a value from 0.5 to 0.75.
            _backgnd.color = new Color(_backgnd.color.r, _backgnd.color.g, _backgnd.color.b, Random.Range(0.5f, 0.75f));
            HOTween.To(Normal.transform, randomScaleDur, new TweenParms().Prop("localScale", new Vector3(randomScale, randomScale, randomScale), true).Ease(EaseType.EaseInSine));
            AddTimer(60, ActiveMod, true); //mod active, object can be cleaned
            _verticalContainer = GOManager.GetChildByName(Normal, "Vertical");

            if (_verticalContainer != null)
            {
                _vertTargetsList = _verticalContainer.GetComponentsInChildren<TargetMono>().ToList(); //vertical_mono_targets
                // The vertical targets go into the shared _targetList as well as the local list.
                _targetList.AddRange(_vertTargetsList);

                foreach (TargetMono target in _vertTargetsList)
                {
                    // Each target is linked back to this puddle before TargetController registers
                    // it.
                    target.parentUObj = this;
                    TargetController.AddTarget(target);
                }
            }
        }

        private void ActiveMod()
        {
            // Clears the timer that called this method before the 120 timer is added.
            DeleteTimers();
            GetUobjectUIController().GetItemIconController().SetMods(true, NpcStatusDataController.StatusModE.Shit);
            GetUobjectUIController().GetItemIconController().ShowMod(true);
            AddTimer(120, StartMod, true);
        }

        private void StartMod()
        {
            // StartMod ends the chain, so no further timer is scheduled after this.
            DeleteTimers();
            AddModActive(NpcStatusDataController.StatusModE.Smell);
        }

        public int GetId()
        {
            return _id;
        }
    }
}
