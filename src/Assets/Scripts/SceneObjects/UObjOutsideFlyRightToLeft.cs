namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The flying vehicle: works as UObjOutsideVehicleRightToLeft.
	/// </summary>
	public class UObjOutsideFlyRightToLeft : UObjOutsideVehicleRightToLeft
	{
	}
}
