/*
 * Loads the Roadline object through GOManager.LoadFromResources with a null second argument, keeps
 * it in roadline1, and marks this object locked. OnDestroy hands teardown to Destruct.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPartyBusEnvironment : UObjectBase
    {
        private GameObject roadline1;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            roadline1 = GOManager.LoadFromResources("Objects/Roadline", null);
            SetLocked(true);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
