/*
 * Makes a billboard that arms itself without being used. DELAY after Init it starts checking for
 * any living NPC in range. The first one found triggers Explosion, which swaps to the Used
 * animation, and an event on that animation deals gas-explosion damage of radius WEAPON_RADIUS at
 * the raycast position. Meanwhile the advertising animation cycles through random clips other than
 * "Explode". Init leaves the object deactivated with the explosion-timer sign forced on.
 */
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	public class UObjBillboardActiveAi : UObjectBase
	{
		private const int DELAY = 200;
		private const int WEAPON_RADIUS = 40;
		private tk2dSpriteAnimator _advertisingAnim;
		private tk2dSpriteAnimator _usedAnim;
		private tk2dSpriteAnimator _animation;
		private int _currentClip;

		public UObjBillboardActiveAi ()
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
			StatusBarText = Lang.Transl("mar object");

            AddTimer(DELAY, LaunchSearchVictimProcess, true);

			ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString ());

			// When the first advertising clip ends, the random clip cycle starts.
			_advertisingAnim.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) =>
            {
                PlayRandomClip();
            };

			Deactivate ();
		}

		public override void Use ()
		{
			base.Use ();
		}

		private void PlayRandomClip()
		{
			int randNum = 0;

			// randNum starts at 0 and _currentClip starts at 0, so the loop runs at least once on
			// the first pick. It rerolls until the index differs from the last clip and is not the
			// "Explode" clip.
			while(_currentClip == randNum
				|| _advertisingAnim.Library.clips [randNum].name == "Explode")
			{
				randNum = Random.Range (0, _advertisingAnim.Library.clips.Length);
			}

			_currentClip = randNum;
			_advertisingAnim.Play(_advertisingAnim.Library.clips [randNum]);

			// The handler is registered again so each finished clip starts another random one.
			_advertisingAnim.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) => {
				PlayRandomClip ();
			};
		}

        public void LaunchSearchVictimProcess()
        {
            // Deleting the timers also stops the player search set in Init before the victim
            // search starts.
            DeleteTimers();
            OnLiveNearbyList.Add(Explosion);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        public void Explosion()
        {
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            // Stops the victim search so the explosion fires only once.
            DeleteTimers();

            // Damage is dealt on an event inside the Used animation rather than at once, so the
            // hit lines up with the visual blast.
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
