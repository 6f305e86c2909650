/*
 * Makes a squeeze point the player uses to pass between two marked points, with a cooldown after
 * each pass. Init finds the children "Point1" and "Point2" under the clip. Use finds which of them
 * is farther from the player and has the player's AI squeeze to it. The player's AI then calls
 * OnComplete, which blocks further use for RELOAD_TIME until its timer sets the flag back.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.SceneObjects
{
	public class UObjActiveWindowAi : UObjectBase
	{
		/// <summary>
		/// Cooldown passed to AddTimer after each completed squeeze.
		/// </summary>
		private const int RELOAD_TIME = 50;
		private GameObject Point1;
		private GameObject Point2;
		/// <summary>
		/// While false, Use does nothing; OnComplete clears it and its timer sets it again.
		/// </summary>
		private bool active = true;

		public UObjActiveWindowAi ()
		{

		}

		public override void Init (GameObject clip)
		{
			base.Init (clip);

			// Starts in the normal look with the highlight hidden.
			Normal.SetActive (true);
			animationHighLight = GOManager.GetChildByName (gameObject, "HighLight").GetComponent<tk2dSpriteAnimator> ();
			buv = GOManager.GetChildByName (gameObject, "Normal").GetComponent<tk2dSpriteAnimator> ();
			syncAnimHighLight = false;
			HighLight.SetActive (false);
			SetInfinityAmmount ();

			StatusBarText = Lang.Transl ("squeeze");

			SetUObjTypeAnimation (UObjTypeAnimationE.UObjDoorSign.ToString ());

			Point1 = GOManager.GetChildByName (Clip, "Point1");
			Point2 = GOManager.GetChildByName (Clip, "Point2");
		}

		public override void Use ()
		{
			if (!active)
			{
				return;
			}

			base.Use ();
			Reset ();
			Normal.SetActive (true);
			HighLight.SetActive (false);

			float val1 = Vector2.Distance (NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, Point1.transform.position);
			float val2 = Vector2.Distance (NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, Point2.transform.position);

			// The farther point is picked, so the player crosses to the opposite side. For
			// example, distances 2 to Point1 and 5 to Point2 send the player to Point2.
			if (val1 > val2)
			{
				NpcController.GetPlayer().BaseAiComp.SqueezeToPoint (Point1.transform.position, OnComplete);
			}
			else
			{
				NpcController.GetPlayer().BaseAiComp.SqueezeToPoint (Point2.transform.position, OnComplete);
			}

			SpawnMarioEvent ();
		}

		public void OnComplete ()
		{
			active = false;
			AddTimer (RELOAD_TIME, () => {active = true; }, true);
		}

		void OnDestroy ()
		{
			Destruct ();
		}
	}
}
