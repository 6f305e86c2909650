namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The bomb with remote control: works as UObjStunningBombTimerAi.
	/// </summary>
	public class UObjBombWithRemoteControlAi : UObjStunningBombTimerAi
	{
	}
}
