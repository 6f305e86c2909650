namespace Assets.Scripts.Workshop
{
	/// <summary>
	/// A deferred editor action queued in WorkshopImpulseController and fired by Process.
	/// </summary>
	public class WorkshopImpulse
	{
		public enum ImpulseE
		{
			UpdateTileRectE
		}

		public ImpulseE ImpulseType;
		public bool DeleteAfterTrigger;
		public int Priority;

		public WorkshopImpulse(ImpulseE impulseType, bool deleteAfterTrigger = true, int priority = 0)
		{
			ImpulseType = impulseType;
			DeleteAfterTrigger = deleteAfterTrigger;
			Priority = priority;
		}

		public void Process()
		{
			switch (ImpulseType)
			{
				case ImpulseE.UpdateTileRectE:
					WorkshopInputController.UpdateTileFrame();
					break;
			}
		}
	}
}
