/*
 * A tractor that, once started, plays its smoke emitter and, on a timer of 3, shakes its Normal
 * child by one unit and puts out blinding smoke around itself. After a delay of 2000, OnComplete
 * deletes the timers and stops the emitter.
 */
using Holoville.HOTween;
using UnityEngine;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTractorAi : UObjectBase
    {
        private ZennerelEmitter _emmiter;
        /// <summary>
        /// Duration from Use until OnComplete shuts the tractor down.
        /// </summary>
        private const int DELAY = 2000;
        /// <summary>
        /// Alternates between +1 and -1, so Normal moves between its start height and one unit
        /// above it.
        /// </summary>
        private float _shift = 1;

        public UObjTractorAi()
        {
        }

        public override void Init(GameObject clip)
        {
            // overriding
            base.Init(clip);

            StatusBarText = Lang.Transl("Start The Engine");
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());

            _emmiter = GOManager.GetChildByName(Active, "Smoke").GetComponent<ZennerelEmitter>();
        }

        private void ShakeTractor()
        {
            // Trace: starting from y = 0, calls move Normal to 1, then 0, then 1, so the net move
            // is zero after every two calls.
            SetY(Normal, _shift);

            // inverse direction
            _shift *= -1f;
        }

        private void SetY(GameObject _go, float pos)
        {
            var ldPos = _go.transform.position;
            ldPos.y += pos;
            _go.transform.position = ldPos;
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);

            _emmiter.PlayEmitter();

            AddTimer(3, UpdateTractor);
            AddTimer(DELAY, OnComplete, true);
            AddTimer(60, () => { }, true);
        }

        private void UpdateTractor()
        {
            ShakeTractor();
            ApplyEffectDecreaseRadius();
        }

        private void ApplyEffectDecreaseRadius()
        {
            // A new weapon is built on each update rather than kept in a field.
            Weapon _weapon = new Weapon(
                Weapon.WeaponTypeE.BlindingSmoke,
                Vector2.zero);

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        private void OnComplete()
        {
            // Deleting the timers stops both the shaking and the smoke damage.
            DeleteTimers();
            _emmiter.StopEmitter();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
