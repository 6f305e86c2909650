namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The fume: works as UObjPoisonedFoodAi.
	/// </summary>
	public class UObjFumeAi : UObjPoisonedFoodAi
	{
	}
}
