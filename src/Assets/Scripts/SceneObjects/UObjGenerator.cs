namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The generator: works as UObjDecor.
	/// </summary>
	public class UObjGenerator : UObjDecor
	{
	}
}
