namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The third stage: works as UObjDjConsole.
	/// </summary>
	public class UobjStage3Ai : UObjDjConsole
	{
	}
}
