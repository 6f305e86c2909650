namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The campfire: works as UObjLampOilAi.
	/// </summary>
	public class UObjCampfireAi : UObjLampOilAi
	{
	}
}
