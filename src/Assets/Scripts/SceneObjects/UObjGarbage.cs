namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The garbage: works as UObjPee.
	/// </summary>
	public class UObjGarbage : UObjPee
	{
	}
}
