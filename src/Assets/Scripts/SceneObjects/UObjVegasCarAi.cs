namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The Vegas car: works as UObjOutsideVehicleLeftToRight.
	/// </summary>
	public class UObjVegasCarAi : UObjOutsideVehicleLeftToRight
	{
	}
}
