namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The second stage: works as UObjDjConsole.
	/// </summary>
	public class UobjStage2Ai : UObjDjConsole
	{
	}
}
