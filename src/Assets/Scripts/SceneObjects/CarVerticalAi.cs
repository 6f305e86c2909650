namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The vertical car: works as UObjOutsideVehicleLeftToRight.
	/// </summary>
	public class CarVerticalAi : UObjOutsideVehicleLeftToRight
	{
	}
}
