namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The blood pool: works as UObjPee.
	/// </summary>
	public class UObjBloodAi : UObjPee
	{
	}
}
