/*
 * Base for objects a weapon leaves in the scene. Create loads the prefab under Weapons/ in
 * Resources, attaches the collision relay, builds WeaponDamage from the descriptor and registers
 * UpdateClipObject with FrameCreator. Each tick then advances the timers that drive the subclass
 * and re-sorts the clip's z, until Destruct unregisters and destroys the clip.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Weapons
{
	public abstract class WeaponInstBase
	{
		public GameObject Clip;
		protected WeaponInstDescriptior instData;
		protected WeaponInstCollisionListener CollisionListenerComp;

		private readonly List<TimerCustom> _timerList = new List<TimerCustom>();
		private bool _isDestructed;
		private bool _updateZindex = true;
		protected TaskExecutor TaskManager = new TaskExecutor();
		protected Weapon WeaponDamage = new Weapon(Weapon.WeaponTypeE.Fist);

		protected WeaponInstBase()
		{


		}

		public virtual void Create(WeaponInstDescriptior instDescriptor)
		{
			instData = instDescriptor;

			Clip = GOManager.LoadFromResources("Weapons/"+instDescriptor.Path);
			// On a failed load nothing below runs, so no timers tick and Clip stays null.
			if (Clip == null)
			{
				Debug.Log("Clip is null: Weapons/" + instDescriptor.Path);
				return;
			}
			CollisionListenerComp = Clip.AddComponent<WeaponInstCollisionListener>();
			WeaponDamage = new Weapon(instData.DamageType);
			FrameCreator.AddFixed(UpdateClipObject);
		}

		public virtual void AddMaskToWeapon(List<int> maskList)
		{
			WeaponDamage.MaskId = maskList;
		}

		private void UpdateClipObject()
		{
			// Count is re-read each pass: a callback calling DeleteTimers ends the loop, and a
			// timer added by a callback runs in the same tick.
			for (int i = 0; i < _timerList.Count; i++)
			{
				_timerList[i].ProcessTimer();
				if (_isDestructed) break;
			}
			if (_isDestructed) return;

			if (_updateZindex)
			{
				var zPos = GOManager.FixZIndex(Clip.transform);
				GOManager.SetZ(Clip, zPos, false);
			}
		}

		public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
		{
			TimerCustom newTimer = new TimerCustom();
			newTimer.InitTimer(cnt, onComplete, nullAfterComplete);
			_timerList.Add(newTimer);
		}

		public void DeleteTimers()
		{
			_timerList.Clear();
		}

		public virtual void Destruct()
		{
			FrameCreator.RemoveFixed(UpdateClipObject);
			DeleteTimers();
			TaskManager.Clean();
			TaskManager.Destruct();
			UnityEngine.Object.Destroy(Clip);
			_isDestructed = true;
			Clip = null;
		}

		public abstract void CollisionImpulse(Collision coll);
	}
}
