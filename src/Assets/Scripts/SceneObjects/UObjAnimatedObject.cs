/*
 * Sets up a decorative animated object whose highlight outline is sized to its Normal child's
 * collider, and locks it in workshop play mode.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	public class UObjAnimatedObject : UObjectBase
	{
		private ItemViewFlow _itemViewFlow;
		private Collider _colliderNormal;

		public UObjAnimatedObject ()
		{
		}

		public override void Init (GameObject clip)
		{
			base.Init (clip);

			// Game Mode
			if (GameController.Instance.IsWorkshopPlayMode)
			{
				SetLocked (true);
			}

			// The view flow starts at the default size and is resized only when a Normal child
			// exists to give a collider.
			_itemViewFlow = new ItemViewFlow (clip);
			_itemViewFlow.SetSizeDefault ();

			if (Normal != null)
			{
				_colliderNormal = Normal.GetComponent<Collider> ();
				_itemViewFlow.SetSize (_colliderNormal);
			}
		}

		public override void SetFlowColor (Color color)
		{
			_itemViewFlow.SetColor (color);
		}

		void OnDestroy ()
		{
			Destruct ();
		}
	}
}
