/*
 * The visible move marker for the player. The constructor spawns a target named "KillerTarget"
 * through TargetController, locks it, caches its "Img" sprite (hidden at first) and that sprite's
 * animator, and blanks the "Position" and "State" text meshes. Move and Set both reposition the
 * whole target and play the "Move" or "Set" clip. Show and Hide toggle only the sprite, so the
 * target keeps moving while hidden.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Touch;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;

namespace Assets.Scripts.Touch
{
	public class KillerTarget
	{
		public KillerTarget()
		{
			CreateMovePoint();
			// Must run after CreateMovePoint, because it reads children of _killerTarget.
			Debuging();
		}

		private void CreateMovePoint()
		{
			_killerTarget = TargetController.CreateTarget(new TargetSpawnerData {Name = "KillerTarget", Path = "KillerTarget"});
			_killerTarget.Locked = true;
			_img = GOManager.GetChildByName(_killerTarget.gameObject, "Img").GetComponent<tk2dSprite>();
			_img.gameObject.SetActive(false);
			_anim = _img.gameObject.GetComponent<tk2dSpriteAnimator>();
		}

		private void Debuging()
		{
			_position = GOManager.GetChildByName(_killerTarget.gameObject, "Position").GetComponent<tk2dTextMesh>();
			_state = GOManager.GetChildByName(_killerTarget.gameObject, "State").GetComponent<tk2dTextMesh>();
			_position.text = string.Empty;
			_state.text = string.Empty;
		}

		private TargetMono _killerTarget;
		private tk2dSprite _img;
		private tk2dSpriteAnimator _anim;
		private tk2dTextMesh _position;
		private tk2dTextMesh _state;

		/// <summary>
		/// A null or empty argument leaves that text as it was.
		/// </summary>
		public void Debug(string pos = "", string state = "")
		{
			if (!string.IsNullOrEmpty(pos))
				_position.text = pos;
			if (!string.IsNullOrEmpty(state))
				_state.text = state;
		}

		public void Show()
		{
			_img.gameObject.SetActive(true);
		}

		public void Hide()
		{
			_img.gameObject.SetActive(false);
		}

		public void Move(Vector3 point)
		{
			_killerTarget.transform.position = point;
			_anim.Play("Move");
		}

		public void Set(Vector3 point)
		{
			_killerTarget.transform.position = point;
			_anim.GetClipByName("Set");
			_anim.Play("Set");
		}
	}
}
