namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The fire barrel: works as UObjToxicBarrelAi.
	/// </summary>
	public class UObjFireBarrelAi : UObjToxicBarrelAi
	{
	}
}
