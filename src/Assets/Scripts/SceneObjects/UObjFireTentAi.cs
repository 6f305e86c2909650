namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The tent fire: works as UObjLampOilAi.
	/// </summary>
	public class UObjFireTentAi : UObjLampOilAi
	{
	}
}
