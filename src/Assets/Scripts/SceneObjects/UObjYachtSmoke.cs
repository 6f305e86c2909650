namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The yacht smoke: works as UObjAnimatedObject.
	/// </summary>
	public class UObjYachtSmoke : UObjAnimatedObject
	{
	}
}
