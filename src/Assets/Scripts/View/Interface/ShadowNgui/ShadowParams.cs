/*
 * Holds fade-in and fade-out curves that can be edited in the Inspector. Unity calls Update each
 * frame, and Update forwards to the action stored by SetUpdateAction.
 */
using Assets.Scripts.Core;
using System;
using UnityEngine;

namespace Assets.Scripts.View.Interface.ShadowNgui
{
    public class ShadowParams : MonoBehaviour
    {
        public AnimationCurve FadeInCurve = new AnimationCurve();
        public AnimationCurve FadeOutCurve = new AnimationCurve();
        private Action _act;

        public void SetUpdateAction(Action act)
        {
            _act = act;
        }
        private void Update()
        {
            if (_act != null)
            {
                _act();
            }
        }
    }
}
