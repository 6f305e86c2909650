namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The TV: works as UObjTelephoneAi.
	/// </summary>
	public class UObjTVAi : UObjTelephoneAi
	{
	}
}
