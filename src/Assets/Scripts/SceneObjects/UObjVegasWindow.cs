namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The Vegas window: works as UObjActiveWindowAi.
	/// </summary>
	public class UObjVegasWindow : UObjActiveWindowAi
	{
	}
}
