/*
 * Makes a billboard that the player arms by using it. Use hides the highlight and forces the
 * explosion-timer sign. After DELAY, LaunchSearchVictimProcess adds the player's id to
 * ObjectIdMask and keeps checking for living NPCs in range. The first one found calls Explosion,
 * which swaps to the Used animation, and an event on that animation deals gas-explosion damage of
 * radius WEAPON_RADIUS at the raycast position. Until then the advertising animation plays random
 * clips other than "Explode", never the same index twice in a row.
 */
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	public class UObjBillboardAi : UObjectBase
    {
        private const int DELAY = 200;
        private const int WEAPON_RADIUS = 40;
        private tk2dSpriteAnimator _advertisingAnim;
        private tk2dSpriteAnimator _usedAnim;
        private tk2dSpriteAnimator _animation;
        private int _currentClip;

		public UObjBillboardAi ()
		{
		}

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.GasExplosion, new Vector2());
            _weapon.Radius = WEAPON_RADIUS;

			ActivationRadius = 30;
			_advertisingAnim = GOManager.GetChildByName(Normal, "Advertising").GetComponent<tk2dSpriteAnimator>();
            _usedAnim = Used.GetComponent<tk2dSpriteAnimator>();
            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SearchMask = 6656;
            SetScoreOnKill(23, Lang.Transl("explosion"));
            Normal.SetActive(true);

			SetUObjTypeAnimation (UObjTypeAnimationE.UObjTargetSign.ToString());

			StatusBarText = Lang.Transl("mar object");

			// The first completed advertising clip starts the random cycle.
			_advertisingAnim.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) =>
			{
				PlayRandomClip();
			};
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);

            AddTimer(DELAY, LaunchSearchVictimProcess, true);

			ShowForcedUObjTypeAnimation (UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

		private void PlayRandomClip()
		{
			int randNum = 0;

			// Rerolls until the index differs from the previous clip and is not named "Explode".
			// Starting at 0 forces at least one roll while _currentClip is still 0.
			while(_currentClip == randNum
				|| _advertisingAnim.Library.clips [randNum].name == "Explode")
			{
				randNum = Random.Range (0, _advertisingAnim.Library.clips.Length);
			}

			_currentClip = randNum;
			_advertisingAnim.Play(_advertisingAnim.Library.clips [randNum]);

			// Registering the handler again keeps the clips cycling.
			_advertisingAnim.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) => {
				PlayRandomClip ();
			};
		}

        public void LaunchSearchVictimProcess()
        {
            // Clears the player search from Init so that only the victim search runs.
            DeleteTimers();
            // Unlike UObjBillboardActiveAi, this adds the player's id to ObjectIdMask before the
            // search starts.
            ObjectIdMask.Add(NpcController.GetPlayerId ());
            OnLiveNearbyList.Add(Explosion);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        public void Explosion()
        {
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            // Stops the victim search so the blast triggers once.
            DeleteTimers();

            // Damage waits for the Used animation's event so it matches the blast frame.
            _usedAnim.AnimationEventTriggered = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c) =>
            {
				DamageController.PlayDamageInPosition (GetRaycastPosition(), _weapon);
            };

			HideForcedUObjTypeAnimation ();
        }

		void OnDestroy ()
		{
			Destruct ();
		}
    }
}
