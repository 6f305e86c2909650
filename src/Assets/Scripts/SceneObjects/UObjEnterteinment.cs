namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The entertainment machine: works as UobjAirHockey.
	/// </summary>
	public class UObjEnterteinment : UobjAirHockey
	{
	}
}
