namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The ninja smoke grenade: works as UObjStunningBombTimerAi.
	/// </summary>
	public class UObjNinjaSmokeGrenadeAi : UObjStunningBombTimerAi
	{
	}
}
