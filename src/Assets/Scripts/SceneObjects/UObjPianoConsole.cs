/*
 * Drives a piano console derived from UObjSpeaker. Init finds the Horizontal targets, hides the Dj
 * child and, only in workshop play mode, starts the table and DJ animations. AddNodes registers
 * the targets with TargetController, and OnDestroy removes them from its list again.
 * EnabledNodeIcon shows or hides their icons, while SpeakerFlip reports true regardless of its
 * argument.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPianoConsole : UObjSpeaker
    {
        private GameObject _horizontal;
        private tk2dSpriteAnimator _tableAnim;
        private tk2dSpriteAnimator _djAnim;
        private GameObject _dj;

        private List<TargetMono> _horizontalTargetsList = new List<TargetMono>();

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _horizontal = GOManager.GetChildByName(Normal, "Horizontal");
            _tableAnim = Normal.GetComponent<tk2dSpriteAnimator>();
            _dj = GOManager.GetChildByName(Normal, "Dj");
            // The Dj starts hidden; PlayAnim is the only place here that shows it.
            _dj.SetActive(false);
            _djAnim = _dj.GetComponent<tk2dSpriteAnimator>();

            if (_horizontal != null)
            {
                // Without a Horizontal child the list stays empty, so AddNodes, EnabledNodeIcon
                // and OnDestroy have no targets to act on.
                _horizontalTargetsList = _horizontal.GetComponentsInChildren<TargetMono>().ToList();
            }

            if (GameController.Instance.IsWorkshopPlayMode)
            {
                PlayAnim();
            }

            AddNodes();
        }

        private void PlayAnim()
        {
            // The null checks let a console without an animator on Normal or Dj still show the Dj.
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
            _horizontalTargetsList.ForEach(e =>
            {
                TargetController.AddTarget(e);
            });
        }

        public override void EnabledNodeIcon(bool state)
        {
            _horizontalTargetsList.ForEach(e =>
            {
                e.ShowIcon(state);
            });
        }

        /// <summary>
        /// Ignores conversely and returns true on every call.
        /// </summary>
        public override bool SpeakerFlip(bool conversely = false)
        {
            return true;
        }

        private void OnDestroy()
        {
            _horizontalTargetsList.ForEach(e =>
            {
                // Removes each target directly from the list that GetAllTargets returns. This must
                // come before the Clear below, or nothing would be left to remove.
                TargetController.GetAllTargets().Remove(e);
            });

            _horizontalTargetsList.Clear();

            _horizontal = null;
            _tableAnim = null;
            _djAnim = null;
            _dj = null;

            Destruct();
        }
    }
}
