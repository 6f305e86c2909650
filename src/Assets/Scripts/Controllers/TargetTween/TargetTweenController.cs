/*
 * Singleton registry that starts each tween type at most once until it is reset. StartTweenByType
 * ignores No and any type already in runningTweens, records the new type, calls that type's static
 * Init, and then passes the type to every registered ITargetTween, each of which acts only on its
 * own type. ResetTargetTweenController and Destruct both destruct every registered tween and clear
 * both lists, so tweens must register again before the next start can reach them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Controllers.TargetTween
{
	public class TargetTweenController
	{
		#region TargetTween enum

		public enum TargetTweenTypeE: int
		{
			No = 0,
			RoofKonga,
			RoofDance2
		}	
		#endregion
		
		#region properties, constructor

		private List<TargetTweenTypeE> runningTweens = new List<TargetTweenTypeE>();
		private static TargetTweenController _instance = new TargetTweenController();
		
		private List<ITargetTween> TargetTweenList = new List<ITargetTween>();
		
		public static TargetTweenController Instance
		{
			get
			{
				return _instance;
			}
		}

		#endregion

		public void StartTweenByType(TargetTweenTypeE tweenType)
		{
			if (tweenType.Equals(TargetTweenTypeE.No))
			{
				return;
			}
			// A type stays in runningTweens until a reset, so a second request for it does
			// nothing.
			if (runningTweens.Contains(tweenType))
			{
				return;
			}
			runningTweens.Add(tweenType);
			StartTween(tweenType);
		}
		
		private void StartTween(TargetTweenTypeE tweenType)
		{
			// Init runs before the broadcast, so the staggered start delays for this type count up
			// from their default again.
			switch (tweenType)
			{
			case TargetTweenTypeE.RoofKonga:
				RoofKongaTween.Init();
				break;
				
			case TargetTweenTypeE.RoofDance2:
				RoofDance2Tween.Init();
				break;
			}
			TargetTweenList.ForEach(e => e.StartTweenByType(tweenType));
		}

		public void RegisterTween(ITargetTween tween)
		{
			this.TargetTweenList.Add(tween);
		}

		public void ResetTargetTweenController()
		{
			TargetTweenList.ForEach(e => e.Destruct());
			this.runningTweens.Clear();
			TargetTweenList.Clear();
		}

		public void Destruct()
		{
			TargetTweenList.ForEach(e => e.Destruct());
			this.runningTweens.Clear();
			TargetTweenList.Clear();
		}
	}
}
