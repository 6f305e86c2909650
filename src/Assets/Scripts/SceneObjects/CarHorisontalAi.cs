namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The horizontal car: works as UObjOutsideVehicleLeftToRight.
	/// </summary>
	public class CarHorisontalAi : UObjOutsideVehicleLeftToRight
	{
	}
}
