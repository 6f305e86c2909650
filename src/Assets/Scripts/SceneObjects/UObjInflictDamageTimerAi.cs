namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The timed damage trap: works as UObjStunningBombTimerAi.
	/// </summary>
	public class UObjInflictDamageTimerAi : UObjStunningBombTimerAi
	{
	}
}
