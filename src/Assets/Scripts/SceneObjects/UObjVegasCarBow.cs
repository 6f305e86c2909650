namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The Vegas car with a bow: works as UObjOutsideVehicleLeftToRight.
	/// </summary>
	public class UObjVegasCarBow : UObjOutsideVehicleLeftToRight
	{
	}
}
