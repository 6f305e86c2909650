/*
 * Runs an endlessly looping path-following tween on this object's transform when the controller
 * asks for the RoofKonga type. Each instance registers itself with the controller in Start. The
 * controller calls Init to reset the shared static delay before it broadcasts, and each StartTween
 * takes the current delay and then adds 0.4 s, so objects that start together are staggered.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Assets.Scripts.Core;

namespace Assets.Scripts.Controllers.TargetTween
{
	public class RoofKongaTween : MonoBehaviour, ITargetTween {

		public const float defaultDelay = 1;
		/// <summary>
		/// Static, so every RoofKonga instance shares it. Init resets it to defaultDelay.
		/// </summary>
		public static float delay;

		public TargetTweenController.TargetTweenTypeE currentTweenType;
		
		public static void Init() {
			delay = defaultDelay;
		}
		
		public void Start()
		{
			this.currentTweenType = TargetTweenController.TargetTweenTypeE.RoofKonga;
			TargetTweenController.Instance.RegisterTween(this);
		}
		
		public void StartTweenByType(TargetTweenController.TargetTweenTypeE tweenType) {
			if(tweenType.Equals(this.currentTweenType))
				this.StartTween();
		}
		
		public void StartTween() {
			float delayForNotIntersection = delay;
			// After Init the first object starts after 1 s, the second after 1.4 s and the third
			// after 1.8 s.
			delay += 0.4f;
			
			HOTween.Init(true, true, true);
			// Each loop lasts 42 s with linear easing. Loops(-1, Restart) repeats forever, jumping
			// back to the start of the path each time.
			HOTween.To(gameObject.transform, 
			                42.0f, 
			                new TweenParms()
			                .Prop("position", gameObject.GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path().OrientToPath())
			                .Ease(EaseType.Linear)
			                .Loops(-1,LoopType.Restart)
			                .Delay(delayForNotIntersection));
			
		}
		
		public void Destruct() {
		}
		
		public TargetTweenController.TargetTweenTypeE GetCurrentTweenType() {
			return this.currentTweenType;
		}
	}
}
