namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The breach in a boat's side: works as UObjRoofBreachAi.
	/// </summary>
	public class UObjBortBreachAi : UObjRoofBreachAi
	{
	}
}
