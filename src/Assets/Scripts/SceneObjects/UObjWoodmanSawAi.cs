namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The woodman's saw: works as UObjSawAi.
	/// </summary>
	public class UObjWoodmanSawAi : UObjSawAi
	{
	}
}
