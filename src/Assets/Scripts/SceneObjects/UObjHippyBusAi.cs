namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The hippy bus: works as UObjDoorBusAi.
	/// </summary>
	public class UObjHippyBusAi : UObjDoorBusAi
	{
	}
}
