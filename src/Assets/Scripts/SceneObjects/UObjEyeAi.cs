using System;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The eye that watches the tentacle: the tentacle adds its kills to victumCount, and when
	/// its attack ends the eye's event shows its Active state if anyone was caught and starts the
	/// count again.
	/// </summary>
	public class UObjEyeAi : UObjectBase
	{
		public int victumCount;

		public override void EventCustom(Action act = null)
		{
			base.EventCustom(act);
			if (Active != null)
			{
				Active.SetActive(victumCount > 0);
			}
			victumCount = 0;
		}
	}
}
