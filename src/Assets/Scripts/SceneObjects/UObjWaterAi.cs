namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The water: works as UObjSwimmingPoolEnterAi.
	/// </summary>
	public class UObjWaterAi : UObjSwimmingPoolEnterAi
	{
	}
}
