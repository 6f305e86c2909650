namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The motorcycle: works as UObjOutsideVehicleLeftToRight.
	/// </summary>
	public class UObjMotorcycleAi : UObjOutsideVehicleLeftToRight
	{
	}
}
