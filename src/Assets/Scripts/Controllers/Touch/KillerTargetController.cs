/*
 * Drives the player's on-screen move target and tap selection. The constructor creates a
 * KillerTarget, sets the "KillerTargetMoveBeh" behavior asset as both the start and default
 * behavior of the player's AI, moves the target onto the player, and publishes itself as the
 * static Instance used by the static helpers. MovePoint ignores positions outside 0..640 by
 * 0..360, can stop or restart the AI chains, and then moves the marker. SearchAnyObject looks for
 * a killable NPC near a tap, opens the victim menu and records the result in Find.
 */
using System;
using System.Linq;
using Assets.Scripts.Char;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.RayCaster;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Touch;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace Assets.Scripts.Controllers.Touch
{
	public class KillerTargetController
	{
		/// <summary>
		/// Instance is assigned last in the constructor. PlayerFlip and ResetPointToPlayer
		/// dereference it, so they need a constructed controller.
		/// </summary>
		public static KillerTargetController Instance { get; private set; }
		private readonly KillerTarget _killerTarget;
		private readonly CharLogic _player;
		
		public KillerTargetController(CharLogic player)
		{
			_player = player;
			_killerTarget = new KillerTarget();
			AddPlayerTargetBeh(player);
			Instance = this;
		}
		
		private void AddPlayerTargetBeh(CharLogic player)
		{
			var externalBehavior = (ExternalBehavior)Resources.Load("BehaviorScripts/KillerTargetMoveBeh");
			var defaultBehavior = externalBehavior;
			player.Npc.BaseAiComp._startBehavior = externalBehavior;
			player.Npc.BaseAiComp._defaultBehavior = defaultBehavior;
			// _isNotFirstTouch is still false here, so this first move does not clear the player's
			// highlight.
			MovePoint(player.gameObject.transform.position);
		}

		public static void PlayerFlip(bool flip)
		{
			Instance._player.Npc.Flipped(flip);
		}

		public bool Find { get; private set; }
		
		public void SearchAnyObject(Vector2 position)
		{
			var posVec = new Vector3(position.x, position.y, _player.transform.position.z);
			// Find is reset and then tested straight away, so FindVictim runs on every call.
			Find = false;

			if (!Find)
				Find = FindVictim(posVec);
		}

		private bool FindUObject(Vector3 posVec)
		{
			if (!NpcStatusDataController.CompareToStatus(_player.Npc, NpcStatusDataController.StatusE.CanUseUObject))
				return false;
			UObjectBase uObject = null;
			// The mask 256 is 1<<8, so only colliders on layer 8 count. The first usable object in
			// overlap order that is within 25 units or hit by the ray is chosen, which need not be
			// the nearest.
			var bigList = Physics.OverlapSphere(posVec, 35f, 256);
			foreach(Collider col in bigList)
			{
				var uo =  UObjectsController.GetUObjFromObject(col.gameObject);
				if (uo == null)
					continue;
				bool closer = Vector2.Distance(uo.GetReyCastPosition(),posVec) < 25;
				bool couldBeReached = RaycastHelper.RaycastPingOneObject(posVec, uo.GetReyCastPosition(), col.transform, 1 << 11 | 1<<8);
				if( uo.CanBeUsed() && ( closer || couldBeReached))
				{
					uObject = uo;
					break;
				}
			}
			if (uObject == null)
				return false;
			TouchGuiController.ShowUObjectMenu(uObject);
			return true;
		}
		
		private bool FindVictim(Vector3 posVec)
		{
			NpcBase victimObtect = null;
			var bigList = NpcController.GetNearList(posVec, 30f, NpcStatusDataController.StatusE.CanBeKilled, true, true);
			switch (bigList.Count)
			{
				case 0:
					return false;
				case 1:
					victimObtect = bigList[0];
					break;
				default:
					// When there is more than one candidate, the one whose face is closest in XY
					// wins. For a tap at (10,10), faces at (13,14) and (20,10) are at distances 5
					// and 10, so the first is picked.
					victimObtect = bigList.OrderBy(npc => Distance(posVec, npc.Face.transform.position)).First();
					break;
			}
			if (victimObtect == null)
				return false;
			TouchGuiController.ShowVictimMenu(victimObtect);
			return true;
		}

		public void ReleaseSelected()
		{
			Find = false;
		}

		/// <summary>
		/// Ignores z. For (0,0,5) and (3,4,-2) it returns 5.
		/// </summary>
		private static float Distance(Vector3 a, Vector3 b)
		{
			Vector2 c = new Vector2(Mathf.Abs(a.x - b.x), Mathf.Abs(a.y - b.y));
			return c.magnitude;
		}

		public float DistanceToPlayer(Vector2 position)
		{
			var dif = new Vector2(_player.transform.position.x - position.x, _player.transform.position.y - position.y);
			return dif.magnitude;
		}

		public enum KillerBehAct
		{
			Restart,
			Stop,
			NoAct
		}

		public void MovePoint(Vector2 position, KillerBehAct act = KillerBehAct.NoAct)
		{
			// The bounds are exclusive, so x = 640 or y = 0 is rejected. ResetPoint passes the
			// player's position, so a player outside this box leaves the target where it is.
			if (position.y <= 0 || position.y >= 360 || position.x <= 0 || position.x >= 640)
				return;
			if (_isNotFirstTouch)
			{
				_player.Npc.SetHighLight(false);
			}
			// Stop and Restart both halt the AI chains. Only Restart then shows the marker and
			// relaunches the start behavior.
			if (act == KillerBehAct.Stop || act == KillerBehAct.Restart)
				_player.Npc.BaseAiComp.StopAllChains(true);
			_killerTarget.Move(FixPosition(position));
			if (act == KillerBehAct.Restart)
			{
				_killerTarget.Show();
				_player.LaunchStartBeh();
			}
			Debuging("Pos X:" + position.x.ToString("00.0") + " Y:" + position.y.ToString("00.0"));
			_isNotFirstTouch = true;
		}

		public static void ResetPointToPlayer()
		{
			Instance.ResetPoint();
		}

		public Vector2 FixPosition(Vector2 position)
		{
			return position;
		}
		
		public void SetPoint(Vector2 position)
		{
			_killerTarget.Set(position);
		}

		public void ResetPoint()
		{
			_killerTarget.Hide();
			// The marker stays hidden while it moves back onto the player, and the AI chains are
			// stopped.
			MovePoint(_player.transform.position, KillerBehAct.Stop);
		}

		public void Hide()
		{
			_killerTarget.Hide();
		}
		
		private bool _isNotFirstTouch;
		public void Debuging(string pos = "", string state = "")
		{
		}
	}
}
