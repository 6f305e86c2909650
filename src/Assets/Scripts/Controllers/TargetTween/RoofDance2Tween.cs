using UnityEngine;
using Holoville.HOTween;

namespace Assets.Scripts.Controllers.TargetTween
{
	/// <summary>
	/// Scenery figure of the second roof dance: like RoofKongaTween it loops along its HOPath,
	/// each figure starting 0.4 seconds after the one before, once a RoofDance2 tween starts.
	/// </summary>
	public class RoofDance2Tween : MonoBehaviour, ITargetTween
	{
		public static float delay;

		public static void Init()
		{
			delay = RoofKongaTween.defaultDelay;
		}

		public void Start()
		{
			TargetTweenController.Instance.RegisterTween(this);
		}

		public void StartTweenByType(TargetTweenController.TargetTweenTypeE tweenType)
		{
			if (tweenType != TargetTweenController.TargetTweenTypeE.RoofDance2)
				return;
			float figureDelay = delay;
			delay += 0.4f;
			HOTween.To(gameObject.transform, 42.0f, new TweenParms()
				.Prop("position", gameObject.GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path().OrientToPath())
				.Ease(EaseType.Linear)
				.Loops(-1, LoopType.Restart)
				.Delay(figureDelay));
		}

		public void Destruct()
		{
		}
	}
}
