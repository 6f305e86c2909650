namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The electric gate: works as UObjDoorWithColiderLockedAi.
	/// </summary>
	public class UObjElectricGateAi : UObjDoorWithColiderLockedAi
	{
	}
}
