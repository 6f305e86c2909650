/*
 * A component whose Start and OnControllerColliderHit handlers are both empty, so it does nothing.
 */
using Assets.Scripts.Controllers.Npc;
using UnityEngine;
using Assets.Scripts.Npc;

namespace Assets.Scripts.Controllers.Touch
{
	public class CharCollideChecker : MonoBehaviour
	{
		void Start()
		{
		}

		private void OnControllerColliderHit(ControllerColliderHit hit)
		{
		}
	}
}
