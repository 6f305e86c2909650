/*
 * Plays an object's Normal animation again and again after random delays drawn from
 * UObjAdditionalParams.AnimTimePlayRandomRange. The object is deactivated and locked. If the clip
 * has no parameters component, no timer is set and the animation is never triggered.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	public class UObjAnimatedObjectRandomTime : UObjectBase
	{
		private int _rand;
		private tk2dSpriteAnimator _anim;
		private UObjAdditionalParams additionalParams;

		public UObjAnimatedObjectRandomTime ()
		{
		}

		public override void Init (GameObject clip)
		{
			base.Init (clip);

			Deactivate ();

			_anim = GOManager.GetChildByName (gameObject, "Normal").GetComponent<tk2dSpriteAnimator> ();

			additionalParams = Clip.GetComponent<UObjAdditionalParams> ();

			GenerateRandomRange ();

			if (additionalParams != null)
			{
				AddTimer (_rand, PlayAnim, true);
			}

			SetLocked (true);
		}

		private void GenerateRandomRange ()
		{
			if (additionalParams == null)
			{
				return;
			}

			// Random.Range over floats includes both ends, and the result is rounded. For example,
			// range (20, 60) may give 37.4, which becomes 37.
			_rand = Mathf.RoundToInt (UnityEngine.Random.Range (additionalParams.AnimTimePlayRandomRange.x, additionalParams.AnimTimePlayRandomRange.y));
		}

		private void PlayAnim ()
		{
			// A clip that is still playing is not restarted.
			if (!_anim.Playing)
			{
				_anim.Play ();
			}

			GenerateRandomRange ();

			// Each run schedules the next one with a newly drawn delay.
			AddTimer (_rand, PlayAnim, true);
		}

		void OnDestroy ()
		{
			Destruct ();
		}
	}
}
