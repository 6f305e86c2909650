/*
 * Wraps each tk2d sprite found under a clip in a SignPoolable and, on request, starts an animation
 * on the first free one; if none is free the request is dropped.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
	public class SignPoolController
	{
		private List<SignPoolable> _signsList = new List<SignPoolable>();
		public SignPoolController()
		{
		}

		public void Init(GameObject clip)
		{
			tk2dBaseSprite[] componentsInChildren = clip.GetComponentsInChildren<tk2dBaseSprite>();
			foreach (var sprite in componentsInChildren)
			{
				SignPoolable signPool = new SignPoolable();
				signPool.Init(sprite);
				_signsList.Add(signPool);
			}
		}

		public void PlayEffect(SignBase.StateAnimationTypeE name)
		{
			// The first free sign in child order wins.
			SignPoolable effect = _signsList.FirstOrDefault(e => e.IsFree);
			if (effect != null)
			{
				effect.StartAnimation(name);
			}
		}
	}
}
