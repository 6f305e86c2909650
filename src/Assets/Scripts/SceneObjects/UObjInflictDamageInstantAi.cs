namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The instant damage trap: works as UObjShotgun.
	/// </summary>
	public class UObjInflictDamageInstantAi : UObjShotgun
	{
	}
}
