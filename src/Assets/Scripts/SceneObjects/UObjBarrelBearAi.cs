/*
 * Makes a barrel the player pushes over to release a bear. Use swaps the Normal look for the
 * Active one. When the Active animation ends, the path grid is flagged for a rescan, the particle
 * emitter plays, and after DELAY the child spawner spawns the NPC.
 */
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	public class UObjBarrelBearAi : UObjectBase
	{
		private ZennerelEmitter _particlesEmitter;
		private tk2dSpriteAnimator _activeAnim;
		private SpawnerNpc _spawnerBear;

		private const int DELAY = 100;

		public UObjBarrelBearAi ()
		{
			
		}

		public override void Init (GameObject clip)
		{
			base.Init (clip);

			SetUObjTypeAnimation (UObjTypeAnimationE.UObjTargetSign.ToString());

			_particlesEmitter = GOManager.GetChildByName (Active, "Emitter").GetComponent<ZennerelEmitter> ();
			_spawnerBear = GOManager.GetChildByName (Active, "Spawner").GetComponent<SpawnerNpc> ();
			_activeAnim = Active.GetComponent<tk2dSpriteAnimator> ();

			Normal.SetActive (true);
			StatusBarText = Lang.Transl ("push barrel");
		}

		public override void Use ()
		{
			base.Use ();

			Normal.SetActive (false);
			Active.SetActive (true);

			// Assigning the handler replaces any earlier one, so repeated uses do not stack
			// callbacks.
			_activeAnim.AnimationCompleted = (sptire, clip) => 
			{
				// The fallen barrel changes the walkable area, so pathfinding must rescan.
				TargetController.NeedRescanAstar ();
				_particlesEmitter.gameObject.SetActive (true);
				_particlesEmitter.PlayEmitter ();

				AddTimer(DELAY, SpawnBear, true);
			};
		}

		private void SpawnBear ()
		{
			_spawnerBear.ActivateSpawn ();
		}

		void OnDestroy ()
		{
			Destruct ();
		}
	}
}
