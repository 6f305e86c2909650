/*
 * Holds per-object settings that are set on the clip and read by other scene objects, such as
 * UObjAnimatedObjectRandomTime.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	public class UObjAdditionalParams : MonoBehaviour
	{
		public string 	statusBarText = string.Empty;
		public int 		weaponRadius;
		public string 	weaponSound = string.Empty;		
		public string 	useActiveSound = string.Empty;
		/// <summary>
		/// Minimum (x) and maximum (y) delay between random animation plays.
		/// </summary>
		public Vector2 	AnimTimePlayRandomRange = new Vector2(0f, 0f);
		public int 		DelayWeapon;

		public ExternalBehaviorTree OptionalBehaviour;
	}
}
