/*
 * Thrown weapon objects and the collision relay they use. Each grenade ignores the player's
 * character controller, is pushed along the player's last force times 500, and arms after a
 * 100-count timer. SmokeGrenade then repeatedly blinds nearby NPCs until DISARM_DELAY stops its
 * emitter, while ThrowableGrenade spawns a separate smoke barrier object at once. Both hide their
 * renderer and destruct only when their emitter reports that its particles have cleared.
 * WeaponInstCollisionListener forwards OnCollisionEnter to the object whose Create called Init on
 * it.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.Weapons
{
	public class SmokeGrenade : WeaponInstBase
	{
		public SmokeGrenade()
		{
		}

		private Rigidbody _rigidComp;
		private ZennerelEmitter _explosionEmmiter;
		private const int DISARM_DELAY = 300;

		public override void Create(WeaponInstDescriptior inst)
		{
			base.Create(inst);

			_rigidComp = Clip.GetComponent<Rigidbody>();
			// Without a Rigidbody or a player, no timer is added, so the grenade never goes off.
			if (_rigidComp == null || NpcController.GetPlayer() == null)
			{
				return;
			}
			_explosionEmmiter = GOManager.GetChildByName(Clip, "ParticlesEmitter").GetComponent<ZennerelEmitter>();
			Physics.IgnoreCollision(Clip.GetComponent<Collider>(), NpcController.GetPlayer().GetNpcCompsData().CharController);
			_rigidComp.AddForce(NpcController.GetPlayer().ParamsData.GetLastForce() * 500);

			CollisionListenerComp.Init(this);

			AddTimer(100, LaunchDamage, false);
		}

		void LaunchDamage() //запуск эффекта
		{
			// Clears the arming timer before scheduling the effect and disarm timers, so the
			// launch cannot repeat.
			DeleteTimers();
			LaunchAudio();

			AddTimer(1, ApplyEffectDecreaseRadius, false);
			AddTimer(DISARM_DELAY, RemoveTrap, true);

			_explosionEmmiter.PlayEmitter();
			// Destruct waits for the emitter's clear callback; RemoveTrap only stops emission.
			_explosionEmmiter.OnClearParticlesAction = Destruct;
			Clip.gameObject.GetComponent<Renderer>().enabled = false;

			var collider = Clip.gameObject.GetComponent<SphereCollider>();
			if (collider != null)
			{
				collider.enabled = false;
			}
		}

		void ApplyEffectDecreaseRadius()
		{
			// A fresh BlindingSmoke weapon each tick, so its DamageType is Smoke and its counters
			// start at zero every time.
			Weapon blindDamage = new Weapon(Weapon.WeaponTypeE.BlindingSmoke, Vector2.zero);
			DamageController.PlayDamageInPosition(Clip.transform.position, blindDamage, null);
		}

		public override void CollisionImpulse(Collision collision) { }

		void LaunchAudio()
		{
			var player = NpcController.GetPlayer();
		}

		void RemoveTrap() //остановка эффекта
		{
			DeleteTimers();
			_explosionEmmiter.StopEmitter();
		}
	}

	public class ThrowableGrenade : WeaponInstBase
	{
		public ThrowableGrenade()
		{
		}

		private Rigidbody _rigidComp;
		private ZennerelEmitter _explosionEmmiter;

		public override void Create(WeaponInstDescriptior inst)
		{
			base.Create(inst);

			_rigidComp = Clip.GetComponent<Rigidbody>();
			if (_rigidComp == null || NpcController.GetPlayer() == null)
			{
				return;
			}
			_explosionEmmiter = GOManager.GetChildByName(Clip, "ExplosionEmitter").GetComponent<ZennerelEmitter>();

			Physics.IgnoreCollision(Clip.GetComponent<Collider>(), NpcController.GetPlayer().GetNpcCompsData().CharController);

			_rigidComp.AddForce(NpcController.GetPlayer().ParamsData.GetLastForce() * 500);

			CollisionListenerComp.Init(this);

			AddTimer(100, LaunchDamage, false);

		}

		void LaunchDamage()
		{
			UObjectsController.CreateUObj(Clip.transform.position, "SmokeTrap", UObjectBase.ObjectAiTypeE.NinjaSmokeGrenade,
			                      ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.NinjaSmokeGranade, false, 0f, null, "SmokeTrap");//запускаем смоковый барьер
			// Clears the grenade's timers right after the barrier spawns; the grenade itself
			// lingers unseen until the explosion particles clear.
			RemoveTrap();
			LaunchAudio();
			_explosionEmmiter.PlayEmitter();
			Clip.gameObject.GetComponent<Renderer>().enabled = false;
			_explosionEmmiter.OnClearParticlesAction = Destruct;
		}

		public override void CollisionImpulse(Collision collision)
		{
			foreach (ContactPoint contact in collision.contacts)
			{
				if (contact.otherCollider.gameObject.layer == 9) //если стена
				{
					// Only contacts with layer 9 objects count, and only while the grenade moves
					// faster than 18 units per second.
					if (_rigidComp.velocity.magnitude > 18)//если сила броска граната достаточно сильна
					{
						NpcBase npcObj = NpcController.GetNpcFromObject(contact.otherCollider.gameObject);

						if (npcObj != null)
						{
							// The struck NPC is passed as the attacking npc, so the Fist attack is
							// logged on it and reach uses its facing and CurrWeapon, while the
							// self check keeps it from hitting itself.
							DamageController.PlayDamageInPosition(npcObj.GetReyCastPosition(),
							                              new Weapon(Weapon.WeaponTypeE.Fist, Vector2.zero), npcObj);
						}
					}
				}
			}
		}

		void LaunchAudio()
		{
			var player = NpcController.GetPlayer();
		}

		void RemoveTrap() //остановка эффекта
		{
			DeleteTimers();
		}
	}
}

public class WeaponInstCollisionListener : MonoBehaviour
{
	WeaponInstBase _baseInstComp;
	public WeaponInstCollisionListener()
	{
	}

	/// <summary>
	/// Until this runs, collisions are dropped; the shown instances call it only from the grenades'
	/// Create.
	/// </summary>
	public void Init(WeaponInstBase baseInstComp)
	{
		_baseInstComp = baseInstComp;
	}

	void OnCollisionEnter(Collision c)
	{
		if (_baseInstComp != null) _baseInstComp.CollisionImpulse(c);
	}
}
