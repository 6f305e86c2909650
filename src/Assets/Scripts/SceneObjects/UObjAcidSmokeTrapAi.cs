namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The acid smoke trap: works as UObjPoisonedFoodAi.
	/// </summary>
	public class UObjAcidSmokeTrapAi : UObjPoisonedFoodAi
	{
	}
}
