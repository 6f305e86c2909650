namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The barbecue fire: works as UObjLampOilAi.
	/// </summary>
	public class UObjFireBBQAi : UObjLampOilAi
	{
	}
}
