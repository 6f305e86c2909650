/*
 * DJ console built on the speaker object: on Init it gathers the TargetMono components under its
 * Horizontal child and registers each with TargetController, and it removes them again when
 * destroyed. In workshop play mode it also reveals the Dj figure and starts the table and Dj
 * animations; otherwise the Dj stays hidden. Node icon visibility is applied to every gathered
 * target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using UnityEngine;
using GOManager = Assets.Scripts.Core.GameObjectManager.GOManager;
using Object = UnityEngine.Object;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDjConsole : UObjSpeaker
    {
        private GameObject _horizontal;
        /// <summary>
        /// Starts empty, so the ForEach calls below do nothing when there is no Horizontal child.
        /// </summary>
        private List<TargetMono> _horizontalTargetsList = new List<TargetMono>();
        private tk2dSpriteAnimator _tableAnim;
        private tk2dSpriteAnimator _djAnim;
        private GameObject _dj;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _horizontal = GOManager.GetChildByName(Normal, "Horizontal");
            _tableAnim = Normal.GetComponent<tk2dSpriteAnimator>();
            _dj = GOManager.GetChildByName(Normal, "Dj");
            _dj.SetActive(false);
            _djAnim = _dj.GetComponent<tk2dSpriteAnimator>();
            if (_horizontal != null)
            {
                _horizontalTargetsList = _horizontal.GetComponentsInChildren<TargetMono>().ToList();
            }
            if (Controllers.Game.GameController.Instance.IsWorkshopPlayMode)
            {
                PlayAnim();
            }
            AddNodes();
        }

        private void PlayAnim()
        {
            if (_tableAnim != null)
            {
                _tableAnim.Play("Normal");
            }
            _dj.SetActive(true);
            if (_djAnim != null)
            {
                _djAnim.Play("Stand");
            }
        }

        private void AddNodes()
        {
            _horizontalTargetsList.ForEach(e => { TargetController.AddTarget(e); });
        }

        public override void EnabledNodeIcon(bool state)
        {
            _horizontalTargetsList.ForEach(e => { e.ShowIcon(state); });
        }

        /// <summary>
        /// Returns true regardless of the conversely argument.
        /// </summary>
        public override bool SpeakerFlip(bool conversely = false)
        {
            return true;
        }

        void OnDestroy()
        {
            // Each target is removed from the collection that TargetController.GetAllTargets
            // returns before the list is cleared and references dropped, then base teardown runs.
            _horizontalTargetsList.ForEach(e => { TargetController.GetAllTargets().Remove(e);});
            _horizontalTargetsList.Clear();
            _horizontal = null;
            _tableAnim = null;
            _djAnim = null;
            _dj = null;
            
            Destruct();
        }
    }
}
