namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The falling tree: works as UObjLogsAi.
	/// </summary>
	public class UObjTreeAi : UObjLogsAi
	{
	}
}
