namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The first stage: works as UObjDjConsole.
	/// </summary>
	public class UobjStage1Ai : UObjDjConsole
	{
	}
}
