namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The smoke grenade: works as UObjStunningBombTimerAi.
	/// </summary>
	public class UObjSmokeTrapAi : UObjStunningBombTimerAi
	{
	}
}
